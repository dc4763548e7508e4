/// <summary>
/// One grid cell: its block type, its block object if any, and a ball item flag.
/// </summary>
public class StageRowItem
{
    public BlockType Type;
    public Block Block;
    public bool HasBallItem;
}
