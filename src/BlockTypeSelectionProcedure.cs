/// <summary>
/// Chooses a stage's block type from its spec by ten-stage band within the stage type. Positions 0
/// to 9 use BlockType1, and so on up to 30 to 39 using BlockType4. Later positions get Empty.
/// </summary>
public static class BlockTypeSelectionProcedure
{
    public static BlockType GetBlockTypeCommon(int stageIndex, StageBlockTypeSpec spec)
    {
        int relativeIndex = stageIndex % GameInstance.Instance.ControlConstants.StageCountsInOneStageType;

        if (relativeIndex < 10) return spec.BlockType1;
        if (relativeIndex < 20) return spec.BlockType2;
        if (relativeIndex < 30) return spec.BlockType3;
        if (relativeIndex < 40) return spec.BlockType4;

        return BlockType.Empty;
    }
}
