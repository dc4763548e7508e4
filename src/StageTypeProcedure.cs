/// <summary>
/// Maps a stage index to one of five stage types that cycle in fixed-size runs, then looks up that
/// type's block-type spec. The run index is stageIndex divided by the per-type count, taken modulo
/// 5. With a count of 40, stage 85 is run 2, Sea, and stage 200 wraps back to Forest. Normal block
/// types vary by ten-stage band within the run. Boss and boss-sub types come straight from the
/// spec, and block counts are handed to BlockCountSelectionProcedure.
/// </summary>
public static class StageTypeProcedure
{
    public static StageType GetStageType(int stageIndex)
    {
        int stageTypeIndex = (stageIndex / GameInstance.Instance.ControlConstants.StageCountsInOneStageType) % 5;
        switch (stageTypeIndex)
        {
            case 0:
                return StageType.Forest;
            case 1:
                return StageType.DarkForest;
            case 2:
                return StageType.Sea;
            case 3:
                return StageType.Desert;
            case 4:
                return StageType.Volcano;
            default:
                return StageType.Forest;
        }
    }

    public static BlockType GetNormalBlockType(int stageIndex)
    {
        StageType stageType = GetStageType(stageIndex);
        StageBlockTypeSpec spec = GameInstance.Instance.SpecInstances.StageBlockTypeSpec.FindSpec(stageType);
        return BlockTypeSelectionProcedure.GetBlockTypeCommon(stageIndex, spec);
    }

    public static BlockType GetBossSubBlockType(int stageIndex)
    {
        StageType stageType = GetStageType(stageIndex);
        StageBlockTypeSpec spec = GameInstance.Instance.SpecInstances.StageBlockTypeSpec.FindSpec(stageType);
        return spec.BlockTypeBossSub;
    }

    public static BlockType GetBossBlockType(int stageIndex)
    {
        BlockType block = BlockType.Empty;

        StageType stageType = GetStageType(stageIndex);
        StageBlockTypeSpec spec = GameInstance.Instance.SpecInstances.StageBlockTypeSpec.FindSpec(stageType);
        block = spec.BlockTypeBoss;

        return block;
    }

    public static int GetBlockCount(int stageIndex)
    {
        return BlockCountSelectionProcedure.GetBlockCount(stageIndex);
    }
}
