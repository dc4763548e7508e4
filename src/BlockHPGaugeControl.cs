/*
 * Holds a block's HP and mirrors it into a world HP gauge and a UI count, both taken from pools on
 * the first Init and reused after that. showFlag gates every gauge update and Show, but Hide
 * always works. HP itself changes whatever the flag is.
 */
using UnityEngine;

public class BlockHPGaugeControl
{
	private Transform blockTransform;

	private UIHPGaugeCount uiHPGaugeCount;

	private HPGauge hpGauge;

	private bool isBoss;

	private bool showFlag;

	public int HP;

	public BlockHPGaugeControl(Block block)
	{
		this.blockTransform = block.transform;
	}

	private void CreateHPGauge()
	{
		this.hpGauge = GameInstance.Instance.ResourceControlManager.HPGaugeResourceControl.CreateHPGauge();
		this.hpGauge.Init(this.blockTransform, this.isBoss);
		this.hpGauge.Hide();
	}

	private void CreateUIHPGaugeCount()
	{
		this.uiHPGaugeCount = GameInstance.Instance.ResourceControlManager.UIHPGaugeCountResourceControl.CreateUIHPGaugeCount();
		RectTransform rectTransform = this.uiHPGaugeCount.GetComponent<RectTransform>();
		rectTransform.SetParent(GameInstance.Instance.ResourceControlManager.UIHPGaugeCountResourceControl.InstanceGroup);
		rectTransform.localScale = Vector3.one;
		this.Hide();
		this.UpdatePosition();
	}

	public void Init(int hp, bool isBoss, bool showFlag)
	{
		this.isBoss = isBoss;
		this.SetShowFlag(showFlag);
		// The gauges are created once per control, and later Inits of a pooled block reuse them.
		if (this.hpGauge == null)
		{
			this.CreateHPGauge();
			this.CreateUIHPGaugeCount();
		}
		this.HP = hp;
		// With showFlag false the gauges are not updated and keep the values they last showed.
		if (showFlag)
		{
			this.uiHPGaugeCount.SetHP(this.HP);
			this.hpGauge.InitHP(this.HP);
		}
	}

	public void SetHP(int hp)
	{
		this.HP = hp;
		if (this.showFlag)
		{
			this.uiHPGaugeCount.SetHP(this.HP);
			this.hpGauge.SetHP(this.HP);
		}
	}

	public void SetShowFlag(bool value)
	{
		this.showFlag = value;
	}

	public void Hit()
	{
		this.HP--;
		if (this.showFlag)
		{
			this.uiHPGaugeCount.SetHP(this.HP);
			this.hpGauge.SetHP(this.HP);
		}
	}

	public bool IsDead()
	{
		// Only exactly zero counts as dead; HP already below zero keeps falling and never reports
		// dead.
		return this.HP == 0;
	}

	public void Show()
	{
		if (this.showFlag)
		{
			this.uiHPGaugeCount.Show();
			this.hpGauge.Show();
		}
	}

	public void Hide()
	{
		this.uiHPGaugeCount.Hide();
		this.hpGauge.Hide();
	}

	public void UpdatePosition()
	{
		Vector3 position = this.blockTransform.position;
		// For a boss, the count sits one unit left of and above the block's position.
		if (this.isBoss)
		{
			position.x -= 1f;
			position.y += 1f;
		}
		this.uiHPGaugeCount.UpdatePosition(position);
	}
}
