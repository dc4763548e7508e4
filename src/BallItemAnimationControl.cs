/*
 * Plays a ball item's disappear clip and runs a callback once the clip stops, polling every frame
 * from a coroutine hosted on the item.
 */
using System;
using System.Collections;
using UnityEngine;

public class BallItemAnimationControl
{
	private const string animNameIdle = "idle";

	private const string animNameDisappear = "disappear";

	private BallItem ballItem;

	private Animation animation;

	public BallItemAnimationControl(BallItem ballItem, Animation anim)
	{
		this.ballItem = ballItem;
		this.animation = anim;
	}

	public void PlayDisappearAnimation(Action callback)
	{
		this.PlayAnimation(animNameDisappear);
		this.ballItem.StartCoroutine(this.WaitForFinishAnimation(animNameDisappear, callback));
	}

	private void PlayAnimation(string animName)
	{
		this.animation.Play(animName);
	}

	private IEnumerator WaitForFinishAnimation(string animName, Action callback)
	{
		// If the clip is not playing at all, the callback runs at once inside the StartCoroutine
		// call.
		while (this.animation.IsPlaying(animName))
		{
			yield return null;
		}
		callback();
	}
}
