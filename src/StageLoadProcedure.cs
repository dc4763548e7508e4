/*
 * Rebuilds the row grid from saved cells. Each saved item goes to its recorded row and column, and
 * the row list grows with empty rows as needed. The item then becomes a block with its saved HP, a
 * ball item, or a treasure box registered with its manager. A null or empty list gives an empty
 * grid, which makes Stage generate a fresh first row.
 */
using System.Collections.Generic;

public static class StageLoadProcedure
{
    public static List<List<StageRowItem>> GenRow(List<SaveBlockItem> list)
    {
        var rowList = new List<List<StageRowItem>>();
        
        if (list != null && list.Count > 0)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                var item = list[i];
                // Rows are created up to the highest saved row index; with a top index of 12 there
                // are 13 rows, and rows before the first saved one stay empty. This keeps each row
                // at the index it had when saved.
                if (rowList.Count <= item.RowIndex)
                {
                    IncreaseRowList(rowList, item.RowIndex+1);
                }

                var row = rowList[item.RowIndex];

                // Block type takes priority over the ball and treasure flags. A treasure box is
                // only placed on a cell that is neither a block nor a ball item.
                if (item.Type != BlockType.Empty)
                {
                    var rowItem = row[item.ColumnIndex];
                    var block = StageBlockGenerateProcedure.CreateBlock(item.Type, item.RowIndex, item.ColumnIndex, item.StageIndex, item.IsBoss);
                    block.SetHP(item.HP);
        
                    rowItem.Type = item.Type;
                    rowItem.Block = block;
                }
                else if (item.IsBallItem)
                {
                    var rowItem = row[item.ColumnIndex];
                    rowItem.HasBallItem = true;
                    GameInstance.Instance.BallItemManager.AddBallItem(item.RowIndex, item.ColumnIndex);
                }
                else if (item.IsTreasureBox)
                {
                    GameInstance.Instance.TreasureBoxManager.AddTreasureBox(item.RowIndex, item.ColumnIndex);
                }
            }
        }
        
        return rowList;
    }

    private static void IncreaseRowList(List<List<StageRowItem>> rowList, int count)
    {
        // Each new row gets BlockRowSize fresh empty cells.
        for (int i = rowList.Count; i < count; ++i)
        {
            List<StageRowItem> row = new List<StageRowItem>();
            for (int j = 0; j < GameInstance.Instance.ControlConstants.BlockRowSize; ++j)
            {
                StageRowItem item = new StageRowItem
                {
                    Type = BlockType.Empty,
                    Block = null,
                    HasBallItem = false
                };
                row.Add(item);
            }

            rowList.Add(row);
        }
    }
}
