/*
 * A collectible pickup on the block grid that adds one ball to the player's supply when a ball's
 * trigger collider touches it. Init places it under the shared block group by row and column.
 * Collection takes it off the manager's list at once, plays its disappear clip, and hands it back
 * to the pool only after the clip ends.
 */
using UnityEngine;

public class BallItem : MonoBehaviour
{
	public GameObject MeshObject;

	public Collider2D Collider;

	public Animation Animation;

	public BallItemAnimationControl animControl;

	public int RowIndex
	{
		get;
		private set;
	}

	public int ColumnIndex
	{
		get;
		private set;
	}

	private void Awake()
	{
		this.animControl = new BallItemAnimationControl(this, this.Animation);
	}

	public void Init(int rowIndex, int columnIndex)
	{
		this.RowIndex = rowIndex;
		this.ColumnIndex = columnIndex;
		this.MeshObject.SetActive(true);
		this.Collider.enabled = true;
		base.transform.parent = GameInstance.Instance.BlockGroup;
		Vector3 localPosition = Vector3.zero;
		// Columns step toward negative x and rows toward positive y, one unit each: row 2, column
		// 3 gives a local position of (-3, 2, BallItemModelZ).
		localPosition.x -= columnIndex * Block.Width;
		localPosition.y += this.RowIndex * Block.Height;
		localPosition.z += GameInstance.Instance.ControlConstants.BallItemModelZ;
		base.transform.localPosition = localPosition;
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		Ball ball = collider.gameObject.GetComponent<Ball>();
		if (ball != null)
		{
			this.DestroyBallItem();
		}
	}

	private void DestroyBallItem()
	{
		// Turning the collider off first stops later ball contacts from collecting the same item
		// again while its disappear clip plays.
		this.Collider.enabled = false;
		GameInstance.Instance.BallItemManager.DestroyBallItem(this);
		this.animControl.PlayDisappearAnimation(delegate
		{
			this.MeshObject.SetActive(false);
			GameInstance.Instance.BallItemManager.ReleaseResource(this);
		});
		GameInstance.Instance.BallsController.IncreaseBallCount();
		GameInstance.Instance.SoundControl.EffectSoundControl.PlayBallGetSound();
	}
}
