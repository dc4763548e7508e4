/*
 * Loads StageBlockType_Data rows and finds the row for a stage type.
 */
using System.Collections.Generic;
using System.Linq;

public class StageBlockTypeSpecManager
{
	SpecLoader<StageBlockTypeSpec> specManager;
	List<StageBlockTypeSpec> specs;

	public StageBlockTypeSpecManager()
	{
	}

	public static StageBlockTypeSpecManager Create()
	{
		var manager = new StageBlockTypeSpecManager();
		manager.specManager = new SpecLoader<StageBlockTypeSpec>("StageBlockType_Data");

		manager.Init();
		return manager;
	}

	void Init()
	{
		specs = specManager.GetAllSpecList();
	}

	public StageBlockTypeSpec FindSpec(StageType type)
	{
        // Linear search; with duplicate StageType rows the first wins, and an unmatched type
        // returns null.
        var spec = specs.FirstOrDefault(x => x.StageType == type);
        return spec;
    }
}
