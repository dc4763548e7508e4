/*
 * Keeps one row/column key per live block so the stage knows when everything is cleared. Keys are
 * added as rows are generated or loaded and removed as blocks are destroyed. An empty list means
 * all clear.
 */
using System.Collections.Generic;

public class StageLiveBlockCountControl
{
    private struct BlockKey
    {
        public int Row;
        public int Col;
    }
    
    private List<BlockKey> liveBlocks = new List<BlockKey>();
    public StageLiveBlockCountControl()
    {
    }

    public void Clear()
    {
        liveBlocks.Clear();
    }

    public void AddBlocks(List<StageRowItem> row, int rowIndex)
    {
        for (int j = 0; j < row.Count; ++j)
        {
            var item = row[j];
            // Temporary Mimics, treasure chests and empty cells do not count toward the all-clear.
            if (item.Block != null && 
                item.Block.Type != BlockType.MimicTemp && 
                item.Block.Type != BlockType.Treasurechest && 
                item.Block.Type != BlockType.Empty)
            {
                var key = new BlockKey {Row = rowIndex, Col = j};
                liveBlocks.Add(key);
            }
        }
    }

    public void AddBlocks(List<List<StageRowItem>> rowList)
    {
        for (int i = 0; i < rowList.Count; ++i)
        {
            var row = rowList[i];
            AddBlocks(row, i);
        }
    }

    public void ClearBlock(int row, int col)
    {
        var key = new BlockKey {Row = row, Col = col};
        // The struct compares by field values, so a freshly built key removes the matching entry.
        // Removing a key that is not present does nothing.
        liveBlocks.Remove(key);
    }

    public bool IsStageAllCleared()
    {
        return liveBlocks.Count == 0;
    }
}
