/*
 * Generates a normal row of BlockRowSize cells holding the number of blocks the stage calls for,
 * scattered at random. Every fifth stage may hold at most one Mimic.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RandomStageGeneratorForNormal
{
    private const float blockAddProb = 0.5f;
    public static List<StageRowItem> GenRow(int stageIndex, int rowIndex)
    {
        List<StageRowItem> allList = new List<StageRowItem>();
        var blockCount = StageTypeProcedure.GetBlockCount(stageIndex);
        var blockType = StageTypeProcedure.GetNormalBlockType(stageIndex);

        // Stage indices 4, 9, 14 and so on qualify, which are one-based stages 5, 10 and 15.
        bool hasSpecialBlock = (stageIndex+1) % 5 == 0;
        for (int i = 0; i < GameInstance.Instance.ControlConstants.BlockRowSize; ++i)
        {
            float r = Random.value;

            StageRowItem item = new StageRowItem
            {
                Type = BlockType.Empty,
                Block = null,
                HasBallItem = false
            };
            
            // A block is placed with 0.5 chance, but it is forced once the blocks still owed equal
            // the columns left. This way the row ends with exactly blockCount blocks when
            // blockCount is at most BlockRowSize. With 7 columns and 3 blocks, if columns 0 to 3
            // stay empty, columns 4, 5 and 6 are all filled.
            if (blockCount > 0 
                && (blockCount == GameInstance.Instance.ControlConstants.BlockRowSize-i || r < blockAddProb))
            {
                if (hasSpecialBlock)
                {
                    var rr = Random.value;
                    // Each placed block rolls for a Mimic until one appears. The Mimic counts
                    // against blockCount and clears the flag, so no second Mimic is made.
                    if (rr <= GameInstance.Instance.ControlConstants.MimicAddProb)
                    {
                        SetItem(item, BlockType.Mimic, rowIndex, i, stageIndex);
                        blockCount--;
                        hasSpecialBlock = false;
                    }
                    else
                    {
                        SetItem(item, blockType, rowIndex, i, stageIndex);
                        blockCount--;
                    }
                }
                else
                {
                    SetItem(item, blockType, rowIndex, i, stageIndex);
                    blockCount--;    
                }
                
            }

            allList.Add(item);
        }

        return allList;
    }

    private static void SetItem(StageRowItem item, BlockType blockType, int rowIndex, int colIndex, int stageIndex)
    {
        var block = StageBlockGenerateProcedure.CreateBlock(blockType, rowIndex, colIndex, stageIndex, false);
        item.Type = blockType;
        item.Block = block;
    }
}
