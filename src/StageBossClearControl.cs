/*
 * Counts boss blocks in the stage so that killing the last one signals a boss clear.
 */
using System.Collections.Generic;

public class StageBossClearControl
{
    private int bossCount;
    public StageBossClearControl()
    {
    }

    /// <summary>
    /// Used for loaded grids; the per-row overload below is used as each new row is added.
    /// </summary>
    public void TryAddBoss(List<List<StageRowItem>> rowList)
    {
        for (int i = 0; i < rowList.Count; ++i)
        {
            var row = rowList[i];
            TryAddBoss(row);
        }
    }

    public void TryAddBoss(List<StageRowItem> row)
    {
        for (int j = 0; j < row.Count; ++j)
        {
            var item = row[j];
            if (item.Block != null && item.Block.IsBoss)
            {
                bossCount++;
            }
        }
    }

    public void KillBoss()
    {
        // Called once per destroyed boss block, after which Stage checks for zero.
        bossCount--;
    }

    public bool IsStageClearedByBossKill()
    {
        return bossCount == 0;
    }
}
