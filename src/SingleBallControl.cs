/*
 * Owns the player's balls and coordinates firing and returning. It creates and removes pooled
 * balls, hands firing to SingleBallFireControl, and passes each returning ball to a home-reached
 * handler chosen by ball type. Show and Hide move PosObj between its saved position and
 * CameraInvisiblePosition. The launch x always comes from the normal handler's first-returned x,
 * so the count UI, aiming guide and bounce-ball effect follow it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleBallControl : MonoBehaviour, BallControlInterface
{
	public Transform PosObj;
	public GameObject BounceBallEffect;
	private Vector3 revealPos;
	public GuideBallsControl GuideBallsControl;
	private bool isShown;
	private List<Ball> balls = new List<Ball>();
	private SingleBallFireControl fireBallControl = new SingleBallFireControl();
	private SingleBallHomeReachedControl normalBallhomeReachedBallControl = new SingleBallHomeReachedControl();
	private FireballHomeReachedControl fireBallhomeReachedBallControl = new FireballHomeReachedControl();
	private ItemType ballType;

	private Vector3 baseBallPosition
	{
		get
		{
			Vector3 result = Ball.BallInitPosition;
			result.x = this.normalBallhomeReachedBallControl.FirstReachedBallXpos;
			return result;
		}
	}

	public float LastBallPosX
	{
		get
		{
			return this.normalBallhomeReachedBallControl.FirstReachedBallXpos;
		}
	}

	private void Awake()
	{
		// Setting isShown first makes Hide run its body once, saving the starting PosObj position
		// as revealPos.
		this.isShown = true;
		this.Hide();
	}

	public void Init()
	{
		this.normalBallhomeReachedBallControl.Init();
		this.fireBallhomeReachedBallControl.Init();
	}

	public void SetType(ItemType type)
	{
		this.ballType = type;
		for (int i = 0; i < this.balls.Count; i++)
		{
			this.balls[i].ChangeType(type);
		}
		if (this.ballType == ItemType.BounceBall)
		{
			this.ShowBounceBallEffect();
		}
	}

	private void ShowBounceBallEffect()
	{
		this.BounceBallEffect.SetActive(true);
		Vector3 position = this.BounceBallEffect.transform.position;
		position.x = this.baseBallPosition.x;
		this.BounceBallEffect.transform.position = position;
	}

	public void HideBounceBallEffect()
	{
		this.BounceBallEffect.SetActive(false);
	}

	public void ResetBalls()
	{
		this.fireBallControl.Withdraw();
		for (int i = 0; i < this.balls.Count; i++)
		{
			Ball ball = this.balls[i];
			ball.KillReturnTween();
			ball.StopWithoutAnimation(0f);
			GameInstance.Instance.ResourceControlManager.BallResourceControl.RemoveBall(ball);
		}
		this.balls.Clear();
	}

	public void AddBalls(int ballCount)
	{
		// Only the shortfall is added. When ballCount is not above the current count nothing
		// happens, and balls are never removed here.
		int addCount = ballCount - this.balls.Count;
		for (int i = 0; i < addCount; i++)
		{
			this.AddNewBall();
		}
	}

	private void AddNewBall()
	{
		Ball ball = GameInstance.Instance.ResourceControlManager.BallResourceControl.CreateBall();
		ball.transform.parent = this.PosObj;
		// The new ball's index is the count before it is added, so indices run 0 to n-1 in list
		// order.
		ball.Create(this.balls.Count, this.normalBallhomeReachedBallControl.FirstReachedBallXpos, this.ballType);
		// Every pair of balls ignores collisions in both directions.
		for (int i = 0; i < this.balls.Count; i++)
		{
			Ball existingBall = this.balls[i];
			existingBall.IgnoreBallCollision(ball);
			ball.IgnoreBallCollision(existingBall);
		}
		this.balls.Add(ball);
	}

	public void BeginFireBallAnimation(Vector3 touchPos)
	{
		this.fireBallControl.BeginFireBallAnimation(touchPos);
	}

	public void FireBallsAfterHeroThrowAnimation()
	{
		// HideBounceBallEffect runs after the last ball is fired, unless a withdraw ends the
		// coroutine first.
		base.StartCoroutine(this.fireBallControl.FireBallCoroutine(this.balls, this.baseBallPosition, this.HideBounceBallEffect));
	}

	public void OnBallReachedHome(Ball ball)
	{
		// The handler is chosen by the control's current ballType here, but by the first ball's
		// type in Withdraw.
		if (this.ballType == ItemType.Fireball)
		{
			this.fireBallhomeReachedBallControl.OnBallReachedHome(ball, this.balls.Count);
		}
		else
		{
			this.normalBallhomeReachedBallControl.OnBallReachedHome(ball, this.balls.Count, false);
		}
	}

	public void Show()
	{
		if (!this.isShown)
		{
			this.isShown = true;
			// Restores the position saved by the last Hide.
			this.PosObj.position = this.revealPos;
			this.SetCountUI();
		}
		for (int i = 0; i < this.balls.Count; i++)
		{
			this.balls[i].Show();
		}
	}

	public void Hide()
	{
		if (this.isShown)
		{
			this.isShown = false;
			this.revealPos = this.PosObj.position;
			this.PosObj.position = GameInstance.Instance.ControlConstants.CameraInvisiblePosition;
			this.HideCountUI();
			this.HideBounceBallEffect();
		}
	}

	public void SetGuideBalls(Vector3 touchPos)
	{
		this.GuideBallsControl.SetGuide(this.baseBallPosition, touchPos);
	}

	public void ClearGuideBalls()
	{
		this.GuideBallsControl.Clear();
	}

	public void SetCountUI()
	{
		GameInstance.Instance.BallCountController.SetCount(this.balls.Count);
		GameInstance.Instance.BallCountController.Show(this.baseBallPosition);
	}

	private void HideCountUI()
	{
		GameInstance.Instance.BallCountController.Hide();
	}

	public Vector3 GetBaseBallPos()
	{
		return this.baseBallPosition;
	}

	public void Withdraw()
	{
		// Stops a firing coroutine still in progress before sending the balls home.
		this.fireBallControl.Withdraw();
		// Requires at least one ball.
		if (this.balls[0].TypeControl.Type == ItemType.Fireball)
		{
			this.fireBallhomeReachedBallControl.WithdrawBalls(this.balls);
		}
		else
		{
			this.normalBallhomeReachedBallControl.WithdrawBalls(this.balls);
		}
	}
}
