/*
 * Tracks the ball items currently on the grid and spawns new ones from a pooled resource control.
 * Removal has two steps: DestroyBallItem drops an item from the list and ReleaseResource returns
 * it to the pool. A collected item can therefore leave the list at once and be released after its
 * animation.
 */
using System.Collections.Generic;
using System.Linq;

public class BallItemManager
{
	private List<BallItem> ballItems = new List<BallItem>();

	private int ballAddedCount;

	public void CheckDestoryBallItems(int rowIndex)
	{
		// Filtering into a separate list lets DestroyBallItem remove entries from ballItems during
		// the loop.
		List<BallItem> list = this.ballItems.Where(x => x.RowIndex == rowIndex).ToList();
		for (int i = 0; i < list.Count; i++)
		{
			BallItem ballItem = list[i];
			this.DestroyBallItem(ballItem);
			this.ReleaseResource(ballItem);
		}
	}

	public void DestroyAllBallItems()
	{
		List<BallItem> list = this.ballItems.ToList();
		for (int i = 0; i < list.Count; i++)
		{
			BallItem ballItem = list[i];
			this.DestroyBallItem(ballItem);
			this.ReleaseResource(ballItem);
		}
	}

	public void AddBallItem(int rowIndex, int columnIndex)
	{
		BallItem ballItem = GameInstance.Instance.ResourceControlManager.BallItemResourceControl.CreateBallItem();
		ballItem.Init(rowIndex, columnIndex);
		this.ballItems.Add(ballItem);
		this.ballAddedCount++;
	}

	public void DestroyBallItem(BallItem ballItem)
	{
		this.ballItems.Remove(ballItem);
	}

	public void ReleaseResource(BallItem ballItem)
	{
		GameInstance.Instance.ResourceControlManager.BallItemResourceControl.RemoveBallItem(ballItem);
	}

	public bool HasBallItem(int row, int col)
	{
		return this.ballItems.FirstOrDefault(x => x.RowIndex == row && x.ColumnIndex == col) != null;
	}
}
