/*
 * Counts balls as they return home and, when all have returned, advances the stage and hides the
 * speed control. The first ball to return on its own sets FirstReachedBallXpos, the next launch x,
 * and moves the hero there. Init loads that x from saved data, and a game over resets it to the
 * ball's starting x.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleBallHomeReachedControl
{
	private int homeReachedBallCount;

	public float FirstReachedBallXpos
	{
		get;
		private set;
	}

	public void Init()
	{
		this.homeReachedBallCount = 0;
		this.FirstReachedBallXpos = GameInstance.Instance.SaveData.Data.LastBallPositionX;
		GameInstance.Instance.StageManager.SetGameOverDoneCallback(this.OnGameOverDone);
	}

	public void OnBallReachedHome(Ball ball, int ballMaxCount, bool byForce)
	{
		ball.OnReturnedHome();
		// Forced returns from a withdraw never set the x, so if every ball is withdrawn the
		// previous x stays.
		if (this.homeReachedBallCount == 0 && !byForce)
		{
			this.FirstReachedBallXpos = ball.transform.position.x;
			GameInstance.Instance.HeroControl.SelectedHero.SetToNextPos(this.FirstReachedBallXpos);
		}
		if (byForce)
		{
			ball.StopAndGoHomeFromCurrentPos(this.FirstReachedBallXpos);
		}
		else
		{
			ball.StopAndGoHomeFromBase(this.FirstReachedBallXpos);
		}
		this.homeReachedBallCount++;
		if (this.homeReachedBallCount == ballMaxCount)
		{
			GameInstance.Instance.StageManager.NextStage();
			GameInstance.Instance.FiredBallSpeedAndWithdrawControl.Hide();
			if (ball.TypeControl.Type == ItemType.BounceBall)
			{
				GameInstance.Instance.SaveData.IncBouceBallUsedCount();
			}
		}
	}

	public void WithdrawBalls(List<Ball> balls)
	{
		int count = balls.Count;
		for (int i = 0; i < count; i++)
		{
			Ball ball = balls[i];
			// Balls already home are skipped, and count is the full list size, so the last forced
			// return still finishes the volley.
			if (!ball.IsReturnedHome)
			{
				this.OnBallReachedHome(ball, count, true);
			}
		}
	}

	public void OnGameOverDone()
	{
		this.FirstReachedBallXpos = Ball.BallInitPosition.x;
	}
}
