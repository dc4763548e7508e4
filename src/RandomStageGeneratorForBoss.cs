/*
 * Builds a boss-stage row from a layout spec. The boss stage's sub-index chooses which block
 * layout to use. Each layout entry becomes one row cell, created as the boss block, as a normal
 * sub-block for that stage, or left empty.
 */
using System.Collections.Generic;

public static class RandomStageGeneratorForBoss
{
    public static List<StageRowItem> GenRow(BossStageSpec spec, int subIndex, int stageIndex, int rowIndex)
    {
        List<StageRowItem> allList = new List<StageRowItem>();
        // The sub-index picks a layout counted from the first one and clamped to the last; with
        // begin 10, end 12 and sub-index 5, layout 12 is used.
        var blockSpecIndex = spec.BlockSpecIndexBegin + subIndex;
        if (blockSpecIndex > spec.BlockSpecIndexEnd)
            blockSpecIndex = spec.BlockSpecIndexEnd;
        
        var bossStageBlocksSpec = GameInstance.Instance.SpecInstances.BossStageBlocksSpec.FindSpec(blockSpecIndex);

        var normalBlockType = StageTypeProcedure.GetBossSubBlockType(stageIndex);
        var bossBlockType = StageTypeProcedure.GetBossBlockType(stageIndex);

        for (int i = 0; i < bossStageBlocksSpec.BlockTypes.Count; ++i)
        {
            var blockType = bossStageBlocksSpec.BlockTypes[i];
            StageRowItem item = new StageRowItem
            {
                Type = BlockType.Empty,
                Block = null,
                HasBallItem = false
            };

            // A layout entry of Empty still creates a block of the stage's sub-block type. Only
            // entries that are neither Empty nor B leave the cell empty.
            if (blockType == BossStageBlockType.Empty)
            {
                SetItem(item, normalBlockType, rowIndex, i, stageIndex, false);
            }
            else if (blockType == BossStageBlockType.B)
            {
                SetItem(item, bossBlockType, rowIndex, i, stageIndex, true);
            }

            allList.Add(item);
        }

        return allList;
    }

    private static void SetItem(StageRowItem item, BlockType blockType, int rowIndex, int colIndex, int stageIndex, bool isBoss)
    {
        var block = StageBlockGenerateProcedure.CreateBlock(blockType, rowIndex, colIndex, stageIndex, isBoss);
        item.Type = blockType;
        item.Block = block;
    }
}
