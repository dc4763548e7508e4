/*
 * Loads boss-stage block rows from BossStageBlocks_Data, gathers each row's seven block-type
 * columns into an ordered list, and indexes rows by StageIndex for lookup.
 */
using System.Collections.Generic;

public class BossStageBlocksSpecManager
{
	SpecLoader<BossStageBlocksSpec> specManager;
	Dictionary<int, BossStageBlocksSpec> specMap;

	public BossStageBlocksSpecManager()
	{
	}

	public static BossStageBlocksSpecManager Create()
	{
		var manager = new BossStageBlocksSpecManager();
		manager.specManager = new SpecLoader<BossStageBlocksSpec>("BossStageBlocks_Data");

		manager.Init();
		return manager;
	}

	void Init()
	{
		var specs = specManager.GetAllSpecList();

		specMap = new Dictionary<int, BossStageBlocksSpec>();
		for(var i = 0; i < specs.Count; ++i)
		{
			var spec = specs[i];
			// The list always holds exactly seven entries, BlockType1 at index 0 through
			// BlockType7 at index 6.
			spec.BlockTypes = new List<BossStageBlockType>();
			spec.BlockTypes.Add(spec.BlockType1);
			spec.BlockTypes.Add(spec.BlockType2);
			spec.BlockTypes.Add(spec.BlockType3);
			spec.BlockTypes.Add(spec.BlockType4);
			spec.BlockTypes.Add(spec.BlockType5);
			spec.BlockTypes.Add(spec.BlockType6);
			spec.BlockTypes.Add(spec.BlockType7);

			// A duplicate StageIndex makes Dictionary.Add throw, aborting Create.
			specMap.Add(spec.StageIndex, spec);
		}
	}

	public BossStageBlocksSpec FindSpec(int blockSpecIndex)
	{
		BossStageBlocksSpec result = null;
		// An unknown index leaves result null.
		specMap.TryGetValue(blockSpecIndex, out result);
		return result;
	}
}
