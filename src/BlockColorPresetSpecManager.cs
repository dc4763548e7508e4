/*
 * Loads color preset rows from the BlockColorPreset_Data resource, converts each row's four
 * integer RGB triples into Color values once in Init, and answers lookups by block type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

	public class BlockColorPresetSpecManager
	{
		SpecLoader<BlockColorPresetSpec> specManager;
		List<BlockColorPresetSpec> specs;

		public BlockColorPresetSpecManager()
		{
		}

		public static BlockColorPresetSpecManager Create()
		{
			var manager = new BlockColorPresetSpecManager ();
			manager.specManager = new SpecLoader<BlockColorPresetSpec>("BlockColorPreset_Data");

			manager.Init ();
			return manager;
		}

		void Init()
		{
			specs = specManager.GetAllSpecList ();

			for (var i = 0; i < specs.Count; ++i)
			{
				var spec = specs [i];
				// Dividing by 255.0f maps 0–255 onto Unity's 0–1 channel range, e.g. 128 becomes
				// about 0.502.
				spec.ColorMain = new Color (spec.R1 / 255.0f, spec.G1 / 255.0f, spec.B1 / 255.0f);
				spec.ColorSub1 = new Color (spec.R2 / 255.0f, spec.G2 / 255.0f, spec.B2 / 255.0f);
				spec.ColorSub2 = new Color (spec.R3 / 255.0f, spec.G3 / 255.0f, spec.B3 / 255.0f);
				spec.ColorSub3 = new Color (spec.R4 / 255.0f, spec.G4 / 255.0f, spec.B4 / 255.0f);
			}
		}

		public BlockColorPresetSpec FindSpec(BlockType type)
		{
			// Linear scan; the first matching row wins, and null comes back when none matches.
			var spec = specs.FirstOrDefault (x => x.BlockType == type);
			return spec;
		}
	}
