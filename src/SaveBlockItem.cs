/// <summary>
/// Saved form of one cell: a block with its HP, or an item marker.
/// </summary>
public class SaveBlockItem
{
    public BlockType Type;
    public int HP;
    public int RowIndex;
    public int ColumnIndex;
    public int StageIndex;
    public bool IsBallItem;
    public bool IsTreasureBox;
    public bool IsBoss;
}
