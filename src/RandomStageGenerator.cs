/*
 * Builds each new row. Stages that have a boss spec get a row from the boss generator unchanged.
 * Other stages get a normal random row, plus ball items and possibly one treasure box, registered
 * through the global managers. The row index passed in is where the row will sit in the stage's
 * row list, so the managers register items at that same row.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomStageGenerator
{
    public RandomStageGenerator()
    {
    }

    public List<StageRowItem> GenRow(int stageIndex, int bossSubIndex, int rowIndex)
    {
        List<StageRowItem> list;
        if (GameInstance.Instance.SpecInstances.BossStageSpec.FindSpec(stageIndex) is BossStageSpec spec)
        {
            list = RandomStageGeneratorForBoss.GenRow(spec, bossSubIndex, stageIndex, rowIndex);
        }
        else
        {
            list = RandomStageGeneratorForNormal.GenRow(stageIndex, rowIndex);
            AddBallItemsByStageIndex(stageIndex, list, rowIndex);
            AddTreasureBox(list, rowIndex);
        }

        return list;
    }

    private void AddTreasureBox(List<StageRowItem> list, int rowIndex)
    {
        // Random.value is in 0..1 inclusive, and the box takes the leftmost cell that is empty and
        // has no ball item. No box is added when no such cell exists.
        float r = Random.value;
        if (r <= BuffProcedure.TreasureChestChance())
        {
            for (var i = 0; i < list.Count; ++i)
            {
                var item = list[i];
                if (item.Type == BlockType.Empty && !item.HasBallItem)
                {
                    GameInstance.Instance.TreasureBoxManager.AddTreasureBox(rowIndex, i);
                    break;
                }
            }
        }
    }

    private void AddBallItemsByStageIndex(int stageIndex, List<StageRowItem> list, int rowIndex)
    {
        var stageGroupCount = GameInstance.Instance.ControlConstants.StageCountsInOneStageType;
        // With a group size of 10, stages 10, 20 and 30 get two ball items, and every other stage,
        // including 0, gets one.
        if (stageIndex % stageGroupCount == 0 && stageIndex > 0)
        {
            AddBallItems(list, rowIndex, 2);
        }
        else
        {
            AddBallItems(list, rowIndex, 1);
        }
    }

    private void AddBallItems(List<StageRowItem> list, int rowIndex, int neededBallCount)
    {
        // add random ballItem
        int index = Random.Range(0, list.Count);
        for (int i = 0; i < list.Count; ++i)
        {
            var item = list[index];
            if (item.Type == BlockType.Empty)
            {
                GameInstance.Instance.BallItemManager.AddBallItem(rowIndex, index);
                item.HasBallItem = true;
                neededBallCount--;
                if (neededBallCount <= 0)
                {
                    break;
                }
            }
            index++;
            if (index >= list.Count)
                index = 0;
        }
    }
}
