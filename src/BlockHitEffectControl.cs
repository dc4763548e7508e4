/*
 * Flashes a block's material white for one frame on a hit by swapping its _LightTint colour. When
 * the material lacks that property, the flash does nothing.
 */
using System.Collections;
using UnityEngine;

public class BlockHitEffectControl
{
	private Material material;

	private Color oriColor;

	private bool hasRim;

	public BlockHitEffectControl(GameObject meshObject)
	{
		Renderer renderer = meshObject.GetComponentInChildren<Renderer>();
		// Reading Renderer.material gives this renderer its own material instance, so the tint
		// change affects only this block.
		this.material = renderer.material;
		if (this.material.HasProperty("_LightTint"))
		{
			this.hasRim = true;
			this.oriColor = this.material.GetColor("_LightTint");
		}
		else
		{
			this.hasRim = false;
		}
	}

	public void Init()
	{
		this.SetOriginalColor();
	}

	public IEnumerator ShowHitEffect()
	{
		if (this.hasRim)
		{
			this.SetWhiteColor();
			yield return null;
			this.SetOriginalColor();
		}
	}

	private void SetWhiteColor()
	{
		this.material.SetColor("_LightTint", Color.white);
	}

	private void SetOriginalColor()
	{
		this.material.SetColor("_LightTint", this.oriColor);
	}
}
