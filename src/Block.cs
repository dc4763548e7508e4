/*
 * A grid block that takes ball hits, keeps its HP through a gauge helper, and on death gives
 * rewards, tells its owning manager, and returns to a pool. Init subscribes two handlers to the
 * block group's drop-done event so a chest appears and the HP gauge shows only after the group
 * finishes dropping. Destruction runs in two phases: rewards and manager removal happen at once,
 * while the collider, mesh and pooled object are released a frame or more later in
 * DestroyCoroutine.
 */
using System.Collections;
using UnityEngine;

public class Block : MonoBehaviour
{
	public const float Width = 1f;

	public const float Height = 1f;

	public GameObject MeshObject;

	public Collider2D Collider;

	public Animation Animation;

	private BlockAnimationControl animationControl;

	private BlockHPGaugeControl hpControl;

	private BlockEffectControl effectControl = new BlockEffectControl();

	private BlockHitEffectControl hitEffectControl;

	/// <summary>
	/// Guards DestroyBlock against running twice and gates the per-frame gauge position update.
	/// </summary>
	private bool isActive;

	public int ColumnIndex
	{
		get;
		private set;
	}

	public int RowIndex
	{
		get;
		private set;
	}

	public int StageIndex
	{
		get;
		private set;
	}

	public BlockType Type
	{
		get;
		private set;
	}

	public int MaxHP
	{
		get;
		private set;
	}

	public int HP
	{
		get
		{
			return this.hpControl.HP;
		}
	}

	public bool IsBoss
	{
		get;
		private set;
	}

	private void Awake()
	{
		this.animationControl = new BlockAnimationControl(this, this.Animation);
		this.hpControl = new BlockHPGaugeControl(this);
		this.hitEffectControl = new BlockHitEffectControl(this.MeshObject);
	}

	private void Update()
	{
		if (this.isActive)
		{
			this.hpControl.UpdatePosition();
		}
	}

	public void Init(BlockType type, int row, int col, int stageIndex, bool isBoss)
	{
		this.Type = type;
		this.IsBoss = isBoss;
		this.hitEffectControl.Init();
		base.transform.parent = GameInstance.Instance.BlockGroup;
		this.RowIndex = row;
		this.ColumnIndex = col;
		this.StageIndex = stageIndex;
		this.SetPosition();
		bool showFlag = true;
		// HP grows with the stage: stage index 4 gives 5 HP, or 20 for a boss. A negative stage
		// index is clamped to 1 HP.
		this.MaxHP = stageIndex + 1;
		if (this.MaxHP <= 0)
		{
			this.MaxHP = 1;
		}
		if (type == BlockType.Treasurechest)
		{
			this.MaxHP = 1;
			showFlag = false;
		}
		else if (type == BlockType.MimicTemp)
		{
			// A temporary mimic starts at -1. Hit only decrements and IsDead checks for exactly 0,
			// so hits never kill it.
			this.MaxHP = -1;
			showFlag = false;
		}
		else if (isBoss)
		{
			this.MaxHP *= 4;
		}
		this.hpControl.Init(this.MaxHP, isBoss, showFlag);
		// A chest stays hidden with its collider off until the drop ends, when
		// OnBlockGroupDropDone reveals it.
		if (type != BlockType.Treasurechest)
		{
			this.Collider.enabled = true;
			this.MeshObject.SetActive(true);
			this.animationControl.PlayIdleAnimation();
		}
		// Both handlers unsubscribe after running once, so each fires on the first drop completion
		// after Init.
		GameInstance.Instance.BlockGroupTweenControl.OnAnimationDone += this.OnBlockGroupDropDone;
		this.isActive = true;
		GameInstance.Instance.BlockGroupTweenControl.OnAnimationDone += this.ShowHPGauge;
		this.effectControl.Init(type);
	}

	private void OnBlockGroupDropDone()
	{
		if (this.Type == BlockType.Treasurechest)
		{
			this.Collider.enabled = true;
			this.MeshObject.SetActive(true);
			this.animationControl.PlayAppearAnimation();
		}
		GameInstance.Instance.BlockGroupTweenControl.OnAnimationDone -= this.OnBlockGroupDropDone;
	}

	private void ShowHPGauge()
	{
		this.hpControl.Show();
		GameInstance.Instance.BlockGroupTweenControl.OnAnimationDone -= this.ShowHPGauge;
	}

	public void DestroyBlock(bool giveReward, bool checkAllClear = false)
	{
		// Later calls return here, so rewards and manager removal happen once per Init.
		if (!this.isActive)
		{
			return;
		}
		this.isActive = false;
		this.hpControl.SetShowFlag(false);
		this.hpControl.Hide();
		// Removes the pending gauge show and chest appearance in case the block dies before the drop
		// ends.
		GameInstance.Instance.BlockGroupTweenControl.OnAnimationDone -= this.ShowHPGauge;
		GameInstance.Instance.BlockGroupTweenControl.OnAnimationDone -= this.OnBlockGroupDropDone;
		Vector3 pos = base.transform.position;
		if (this.Type == BlockType.Treasurechest)
		{
			// A chest removed without a reward plays its disappear clip. An opened chest adds to
			// the saved open count, and chests never get the destroy effect.
			if (!giveReward)
			{
				this.animationControl.PlayDisappearAnimation();
			}
			else
			{
				GameInstance.Instance.SaveData.IncTreasureChestOpenCount();
			}
		}
		else
		{
			if (this.Type == BlockType.Mimic)
			{
				GameInstance.Instance.SaveData.IncMimicKillCount();
			}
			this.effectControl.CreateDestroyEffect(pos);
		}
		// The reward is an item when GetItem returns one, otherwise coins when GetAddCoin is
		// positive, never both.
		if (giveReward && BlockRewardProcedure.HsaReward(this))
		{
			ItemType item = BlockRewardProcedure.GetItem(this.Type);
			if (item != ItemType.Invalid)
			{
				GameInstance.Instance.Inventory.AddItemCount(item, 1);
				this.effectControl.CreateItemEffect(item, pos);
				GameInstance.Instance.SoundControl.EffectSoundControl.PlayItemGetSound();
				GameInstance.Instance.ItemGetTutorialUI.Show(item);
			}
			else
			{
				int addCoin = BlockRewardProcedure.GetAddCoin(this);
				if (addCoin > 0)
				{
					GameInstance.Instance.CoinControl.AddCoinTemporarily(addCoin);
					this.effectControl.CreateCoinEffect(pos);
					GameInstance.Instance.SoundControl.EffectSoundControl.PlayItemGetSound();
				}
			}
		}
		// Removal from the owning manager happens now, while the collider, mesh and pooled object
		// are released later by the coroutine.
		this.DestroyBlockDataFromBlockManager(checkAllClear);
		base.StartCoroutine(this.DestroyCoroutine(giveReward));
	}

	private void DestroyBlockDataFromBlockManager(bool checkAllClear)
	{
		if (this.Type == BlockType.MimicTemp)
		{
			GameInstance.Instance.TemporaryMimicManager.DestroyTemporaryMimic(this);
		}
		else if (this.Type == BlockType.Treasurechest)
		{
			GameInstance.Instance.TreasureBoxManager.DestroyTreasureBox(this);
		}
		else
		{
			GameInstance.Instance.StageManager.DestroyBlock(this.ColumnIndex, this.RowIndex, checkAllClear);
		}
	}

	private IEnumerator DestroyCoroutine(bool giveReward)
	{
		yield return null;
		this.Collider.enabled = false;
		// An unrewarded chest stays visible until its disappear clip stops. Every other case hides
		// the mesh at once and waits 0.3 seconds before returning to the pool.
		if (this.Type == BlockType.Treasurechest && !giveReward)
		{
			yield return base.StartCoroutine(this.animationControl.WaitForDisappearAnimation());
			this.MeshObject.SetActive(false);
		}
		else
		{
			this.MeshObject.SetActive(false);
			yield return new WaitForSeconds(0.3f);
		}
		this.ReleaseBlockResource();
	}

	/// <summary>
	/// Picks the pool by type in the same way DestroyBlockDataFromBlockManager picks the manager.
	/// </summary>
	private void ReleaseBlockResource()
	{
		if (this.Type == BlockType.MimicTemp)
		{
			GameInstance.Instance.TemporaryMimicManager.ReleaseResource(this);
		}
		else if (this.Type == BlockType.Treasurechest)
		{
			GameInstance.Instance.TreasureBoxManager.ReleaseResource(this);
		}
		else
		{
			GameInstance.Instance.ResourceControlManager.BlockResourceControl.RemoveBlock(this);
		}
	}

	private void SetPosition()
	{
		Vector3 localPosition = Vector3.zero;
		// Uses the same grid layout as BallItem, column c and row r giving (-c, r); only chests
		// get an extra z offset.
		localPosition.x -= this.ColumnIndex * Width;
		localPosition.y += this.RowIndex * Height;
		if (this.Type == BlockType.Treasurechest)
		{
			localPosition.z += GameInstance.Instance.ControlConstants.TreasureBoxModelZ;
		}
		base.transform.localPosition = localPosition;
	}

	public void OnHit(ItemType ballType)
	{
		base.StartCoroutine(this.hitEffectControl.ShowHitEffect());
		GameInstance.Instance.SoundControl.EffectSoundControl.PlayBlockHitSound();
		this.hpControl.Hit();
		// A block dies only when HP reaches exactly 0. A death from a hit gives the reward and
		// asks for an all-clear check.
		if (this.hpControl.IsDead())
		{
			this.DestroyBlock(true, true);
		}
		else if (this.Type == BlockType.Mimic)
		{
			// A mimic hit while the buff is active or by a fireball plays the hurt clip; otherwise
			// it plays its eat clip.
			if (BuffProcedure.ShutMimicsMouth() || ballType == ItemType.Fireball)
			{
				this.animationControl.PlayHitAnimation();
			}
			else
			{
				this.animationControl.PlayEatAnimation();
			}
		}
		else if (this.Type == BlockType.MimicTemp)
		{
			this.animationControl.PlayEatAnimation();
		}
		else if (this.Type != BlockType.Treasurechest)
		{
			this.animationControl.PlayHitAnimation();
		}
	}

	/// <summary>
	/// Sets HP directly, with no death check.
	/// </summary>
	public void SetHP(int hp)
	{
		this.hpControl.SetHP(hp);
	}
}
