/*
 * Spawns pooled destroy, item and coin effects at a block's position, using the boss or normal
 * destroy effect according to the type set in Init. Every effect moves 2.5 units in z, and boss
 * effects also shift half a unit left and up.
 */
using UnityEngine;

public class BlockEffectControl
{
	private BlockType blockType;

	/// <summary>
	/// Call this before any Create method, since all of them read blockType.
	/// </summary>
	public void Init(BlockType type)
	{
		this.blockType = type;
	}

	public void CreateDestroyEffect(Vector3 pos)
	{
		if (BlockTypeProcedure.IsBossType(this.blockType))
		{
			DestroyingEffectBoss destroyingEffectBoss = GameInstance.Instance.ResourceControlManager.DestroyingEffectBossResourceControl.CreateEffect();
			// pos is a struct copy, so these offsets leave the caller's vector unchanged.
			pos.x -= 0.5f;
			pos.y += 0.5f;
			pos.z += 2.5f;
			destroyingEffectBoss.transform.position = pos;
			destroyingEffectBoss.Play(this.blockType);
		}
		else
		{
			DestroyingEffect destroyingEffect = GameInstance.Instance.ResourceControlManager.DestroyingEffectResourceControl.CreateEffect();
			pos.z += 2.5f;
			destroyingEffect.transform.position = pos;
			destroyingEffect.Play(this.blockType);
		}
	}

	public void CreateItemEffect(ItemType type, Vector3 pos)
	{
		RewardItemEffect rewardItemEffect = GameInstance.Instance.ResourceControlManager.RewardItemEffectResourceControl.CreateEffect();
		if (BlockTypeProcedure.IsBossType(this.blockType))
		{
			pos.x -= 0.5f;
			pos.y += 0.5f;
		}
		pos.z += 2.5f;
		rewardItemEffect.transform.position = pos;
		rewardItemEffect.Play(type);
	}

	public void CreateCoinEffect(Vector3 pos)
	{
		RewardCoinEffect rewardCoinEffect = GameInstance.Instance.ResourceControlManager.RewardCoinEffectResourceControl.CreateEffect();
		if (BlockTypeProcedure.IsBossType(this.blockType))
		{
			pos.x -= 0.5f;
			pos.y += 0.5f;
		}
		pos.z += 2.5f;
		rewardCoinEffect.transform.position = pos;
		rewardCoinEffect.Play();
	}
}
