/*
 * Fires a list of balls one at a time, 0.05 seconds apart, toward the stored touch position,
 * counting down the ball-count UI. Withdraw sets a flag that is checked after each wait, ending
 * firing early without the callback. The speed-and-withdraw control shows once firing passes 2
 * seconds, or when all balls are out if that comes first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SingleBallFireControl
{
	private const float fireBallIntervalInSec = 0.05f;

	private const float showSpeedControlLimitInSec = 2f;

	private Vector3 userTouchPos;

	private FireballFireBeamEffectControl fireballEffectControl = new FireballFireBeamEffectControl();

	private bool withdrawed;

	public void BeginFireBallAnimation(Vector3 touchPos)
	{
		this.userTouchPos = touchPos;
		GameInstance.Instance.HeroControl.SelectedHero.BeginThrowBall();
	}

	public IEnumerator FireBallCoroutine(List<Ball> balls, Vector3 basePos, Action callback)
	{
		this.withdrawed = false;
		float elapsedTime = 0f;
		bool speedControlShown = false;

		if (balls.Count > 0 && balls[0].TypeControl.Type == ItemType.Fireball)
		{
			this.fireballEffectControl.FireBeamEffect(basePos, this.userTouchPos);
		}

		for (int i = 0; i < balls.Count; i++)
		{
			Ball ball = balls[i];
			// Every ball is readied before the first one fires.
			ball.ReadyForFire();
		}
		for (int i = 0; i < balls.Count; i++)
		{
			Ball ball = balls[i];
			ball.Fire(basePos, this.userTouchPos);
			// Shows the balls still waiting, so with 10 balls the first shot shows 9.
			GameInstance.Instance.BallCountController.SetCount(balls.Count - i - 1);
			yield return new WaitForSeconds(fireBallIntervalInSec);
			if (this.withdrawed)
			{
				yield break;
			}
			if (!speedControlShown)
			{
				// Only the fixed interval is summed, not real frame time, so the control appears
				// after roughly 40 balls.
				elapsedTime += fireBallIntervalInSec;
				if (elapsedTime > showSpeedControlLimitInSec)
				{
					GameInstance.Instance.FiredBallSpeedAndWithdrawControl.Show();
					speedControlShown = true;
				}
			}
		}
		if (!speedControlShown)
		{
			GameInstance.Instance.FiredBallSpeedAndWithdrawControl.Show();
		}
		callback();
	}

	public void Withdraw()
	{
		this.withdrawed = true;
	}
}
