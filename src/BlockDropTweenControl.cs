/*
 * Moves a target one unit down with HOTween in stages: an optional wait, an eased drop that
 * overshoots in z, a short bounce back to the target, then a stable state that raises
 * OnAnimationDone. dropState records the stage. BeginDrop uses it to skip the wait when a drop is
 * already running, after snapping that drop to its end. OnAnimationDone fires once for each
 * finished drop, including one cut short by a new BeginDrop.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public class BlockDropTweenControl
{
	private float dropWaitDuration;

	private float dropDuration = 0.06666667f;

	private float dropBounceDuration = 0.006666667f;

	/// <summary>
	/// The drop ends this far past the target in z, and the bounce tweens back from there.
	/// </summary>
	private float dropDownPositionBeneathGround = 0.05f;

	private EaseType easeType;

	private BlockDropTweenState dropState = BlockDropTweenState.None;

	private Tweener dropTween;

	public GameObject tweenTarget;

	private Vector3 curPosition;

	private Vector3 basePosition;

	public Vector3 targetPosition;

	public event Action OnAnimationDone;

	public void SetWaitDurtaion(float duration)
	{
		this.dropWaitDuration = duration;
	}

	public void SetDropDurtaion(float duration)
	{
		this.dropDuration = duration;
	}

	public void SetEaseType(EaseType type)
	{
		this.easeType = type;
	}

	public void Init(GameObject target)
	{
		this.tweenTarget = target;
		if (this.dropTween != null)
		{
			this.dropTween.Kill();
			this.dropTween = null;
		}
		this.dropState = BlockDropTweenState.None;
		this.basePosition = target.transform.localPosition;
		this.InitPosition();
	}

	public void InitPosition()
	{
		this.curPosition = this.basePosition;
		this.tweenTarget.transform.localPosition = this.curPosition;
	}

	public void SetPositionByRowIndex(int index)
	{
		Vector3 localPosition = this.tweenTarget.transform.localPosition;
		// Shifts down by index units from the current position, not from basePosition.
		localPosition.y -= index;
		this.curPosition = localPosition;
		this.tweenTarget.transform.localPosition = this.curPosition;
	}

	public void BeginDrop()
	{
		// This is read before KillDropTween because killing resets the state to None through
		// SetToStable.
		BlockDropTweenState stateBeforeKill = this.dropState;
		this.KillDropTween();
		this.targetPosition = this.curPosition;
		// Each drop moves exactly one unit below the last settled position, so a settled y of 3
		// targets y 2.
		this.targetPosition.y -= 1f;
		if (stateBeforeKill == BlockDropTweenState.None)
		{
			this.StartToWait();
		}
		else
		{
			this.Drop();
		}
	}

	private void StartToWait()
	{
		// Tweening to the current position does not move the target; it only delays Drop by
		// dropWaitDuration seconds.
		TweenParms parms = new TweenParms().Prop("localPosition", this.tweenTarget.transform.localPosition).OnComplete(this.Drop);
		this.dropTween = HOTween.To(this.tweenTarget.transform, this.dropWaitDuration, parms);
		this.dropState = BlockDropTweenState.Wait;
	}

	private void Drop()
	{
		Vector3 dropEndPosition = this.targetPosition;
		dropEndPosition.z += this.dropDownPositionBeneathGround;
		this.dropTween = HOTween.To(this.tweenTarget.transform, this.dropDuration, new TweenParms().Prop("localPosition", dropEndPosition).Ease(this.easeType).OnComplete(this.Bounce));
		this.dropState = BlockDropTweenState.Drop;
	}

	private void Bounce()
	{
		this.dropTween = HOTween.To(this.tweenTarget.transform, this.dropBounceDuration, new TweenParms().Prop("localPosition", this.targetPosition).OnComplete(this.SetToStable));
		this.dropState = BlockDropTweenState.Bounce;
	}

	private void SetToStable()
	{
		this.tweenTarget.transform.localPosition = this.targetPosition;
		this.curPosition = this.targetPosition;
		this.dropState = BlockDropTweenState.None;
		this.dropTween = null;
		this.CallAnimationDoneEvent();
	}

	private void KillDropTween()
	{
		if (this.dropTween != null)
		{
			// Snapping to stable here raises OnAnimationDone for the drop that was cut short.
			this.dropTween.Kill();
			this.dropTween = null;
			this.SetToStable();
		}
	}

	public void CallAnimationDoneEvent()
	{
		if (this.OnAnimationDone != null)
		{
			this.OnAnimationDone();
		}
	}
}
