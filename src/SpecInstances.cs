/*
 * Holds the four spec managers, each built by its own Create call in InitializeSpecInstances; the
 * properties are null until that method runs, and only this class can set them.
 */
using UnityEngine;

public class SpecInstances
{
    public BlockColorPresetSpecManager BlockColorPresetSpec { get; private set; }

    public StageBlockTypeSpecManager StageBlockTypeSpec { get; private set; }

    public BossStageSpecManager BossStageSpec { get; private set; }

    public BossStageBlocksSpecManager BossStageBlocksSpec { get; private set; }

    public void InitializeSpecInstances()
    {
        this.BlockColorPresetSpec = BlockColorPresetSpecManager.Create();
        this.StageBlockTypeSpec = StageBlockTypeSpecManager.Create();

        this.BossStageSpec = BossStageSpecManager.Create();
        this.BossStageBlocksSpec = BossStageBlocksSpecManager.Create();
    }
}
