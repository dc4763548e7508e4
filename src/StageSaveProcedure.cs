/*
 * Writes stage progress to save data. After each completed drop it stores the in-play rows, stage
 * and boss sub-indices, ball count and last ball position, and raises the high score. A game over
 * instead stores a blank stage and clears the inventory.
 */
using System.Collections.Generic;

public static class StageSaveProcedure
{
    public static void SaveGameOverStage()
    {
        GameInstance.Instance.SelectedItemControl.SelectItemType(ItemType.Ball);
        GameInstance.Instance.Inventory.ClearItem();
        // Stores no blocks, stage 0, boss sub-index -1 (outside a boss stage), no balls and ball
        // position 0.
        GameInstance.Instance.SaveData.SaveStage(null, 0, -1, 0, 0, true);
    }

    public static void SaveStage(List<List<StageRowItem>> rowList, int currestStageIndex, int bossStageSubIndex)
    {
        var Blocks = GenList(rowList);
        
        int bestIndex = GameInstance.Instance.SaveData.Data.HighScore;
        // The high score holds one-based stage numbers, so reaching index 9 stores 10 if the best
        // was lower. Both UI screens then refresh their best score.
        if ((currestStageIndex + 1) > bestIndex)
        {
            GameInstance.Instance.SaveData.SaveHighScore(currestStageIndex + 1);
            GameInstance.Instance.UIControl.PlayingUI.SetBestScore();
            GameInstance.Instance.UIControl.TitleUI.SetBestScore();
        }
        
        int ballCount = GameInstance.Instance.BallsController.BallCount;
        float lastBallPosX = GameInstance.Instance.BallsController.LastBallPosX;
        GameInstance.Instance.SaveData.SaveStage(Blocks, currestStageIndex, bossStageSubIndex, ballCount, lastBallPosX, false);
    }

    private static List<SaveBlockItem> GenList(List<List<StageRowItem>> rowList)
    {
        var list = new List<SaveBlockItem>();
        if (rowList != null && rowList.Count > 0)
        {
            // Only the last MaxRowsInStage rows are saved. With 5 rows and a limit of 7 the start
            // is -2, so negative indices are skipped and rows 0 to 4 are saved.
            for (int rowIndex = rowList.Count - GameInstance.Instance.ControlConstants.MaxRowsInStage; rowIndex < rowList.Count; ++rowIndex)
            {
                if (rowIndex < 0)
                    continue;
                var row = rowList[rowIndex];
                for (int i = 0; i < row.Count; ++i)
                {
                    var item = row[i];
                    if (item.Type != BlockType.Empty)
                    {
                        SaveBlockItem saveItem = new SaveBlockItem();
                        saveItem.Type = item.Type;
                        saveItem.HP = item.Block.HP;
                        // The position comes from the block itself, which was given its row and
                        // column when created.
                        saveItem.RowIndex = item.Block.RowIndex;
                        saveItem.ColumnIndex = item.Block.ColumnIndex;
                        saveItem.StageIndex = item.Block.StageIndex;
                        saveItem.IsBallItem = false;
                        saveItem.IsTreasureBox = false;
                        saveItem.IsBoss = item.Block.IsBoss;
                        
                        list.Add(saveItem);
                    }
                    else if (GameInstance.Instance.BallItemManager.HasBallItem(rowIndex, i))
                    {
                        SaveBlockItem saveItem = new SaveBlockItem();
                        saveItem.Type = BlockType.Empty;
                        saveItem.RowIndex = rowIndex;
                        saveItem.ColumnIndex = i;
                        saveItem.IsBallItem = true;
                        saveItem.IsTreasureBox = false;

                        list.Add(saveItem);
                    }
                }
            }
        }

        return list;
    }
}
