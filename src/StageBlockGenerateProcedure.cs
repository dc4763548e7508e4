/// <summary>
/// Creates a block of the given type from the block resource control, then initialises it with its
/// grid position, stage index and boss flag before returning it.
/// </summary>
public static class StageBlockGenerateProcedure
{
    public static Block CreateBlock(BlockType blockType, int rowIndex, int columnIndex, int stageIndex, bool isBoss)
    {
        var block = GameInstance.Instance.ResourceControlManager.BlockResourceControl.CreateBlock(blockType);
        block.Init(blockType, rowIndex, columnIndex, stageIndex, isBoss);
        return block;
    }
}
