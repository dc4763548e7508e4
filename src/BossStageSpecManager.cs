/*
 * Indexes BossStage_Data rows by BaseIndex and looks them up with a wrapped, one-based key.
 */
using System.Collections.Generic;

public class BossStageSpecManager
{
	Dictionary<int, BossStageSpec> specMap = new Dictionary<int, BossStageSpec>();
	SpecLoader<BossStageSpec> specManager;

	public BossStageSpecManager()
	{
	}

	public static BossStageSpecManager Create()
	{
		var manager = new BossStageSpecManager();
		manager.specManager = new SpecLoader<BossStageSpec>("BossStage_Data");

		manager.Init();
		return manager;
	}

	void Init()
	{
		var specs = specManager.GetAllSpecList();

		for(var i = 0; i < specs.Count; ++i)
		{
			var spec = specs[i];
			// Duplicate BaseIndex values make Add throw.
			specMap.Add(spec.BaseIndex, spec);
		}
	}

	public BossStageSpec FindSpec(int baseIndex)
	{
		BossStageSpec result = null;

		// Wraps baseIndex by FinalBossStageIndex; e.g. if that were 10, baseIndex 12 gives 2,
		// looked up as key 3; a missing key returns null.
		var index = baseIndex % GameInstance.Instance.ControlConstants.FinalBossStageIndex;

		// インデックスは1オリジン
		specMap.TryGetValue(index + 1, out result);
		return result;
	}
}
