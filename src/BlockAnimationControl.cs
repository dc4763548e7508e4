/*
 * Drives a block's clips. Hit, eat and appear each play once and then fall back to idle through a
 * coroutine that polls until the clip stops. Only one such wait is kept, and starting a new clip
 * stops the old wait so a stale callback cannot switch to idle over the new clip.
 */
using System;
using System.Collections;
using UnityEngine;

public class BlockAnimationControl
{
	private const string animNameIdle = "idle";

	private const string animNameHit = "damage";

	private const string animNameAppear = "appear";

	private const string animNameDisappear = "disappear";

	private const string animNameEat = "eat";

	private Block block;

	private Animation animation;

	private Coroutine waitCoroutine;

	public BlockAnimationControl(Block block, Animation anim)
	{
		this.block = block;
		this.animation = anim;
	}

	public void PlayAppearAnimation()
	{
		this.KillWaitCoroutine();
		this.PlayAnimation(animNameAppear);
		this.waitCoroutine = this.block.StartCoroutine(this.WaitForFinishAnimation(animNameAppear, delegate
		{
			this.PlayIdleAnimation();
		}));
	}

	public void PlayDisappearAnimation()
	{
		this.KillWaitCoroutine();
		this.PlayAnimation(animNameDisappear);
	}

	/// <summary>
	/// This wait has no callback and is not stored in waitCoroutine, so KillWaitCoroutine cannot
	/// stop it.
	/// </summary>
	public IEnumerator WaitForDisappearAnimation()
	{
		yield return this.block.StartCoroutine(this.WaitForFinishAnimation(animNameDisappear, null));
	}

	/// <summary>
	/// Does not cancel a pending wait, so that wait may call this again when its clip ends.
	/// </summary>
	public void PlayIdleAnimation()
	{
		this.PlayAnimation(animNameIdle);
	}

	public void PlayHitAnimation()
	{
		this.KillWaitCoroutine();
		this.PlayAnimation(animNameHit);
		this.waitCoroutine = this.block.StartCoroutine(this.WaitForFinishAnimation(animNameHit, delegate
		{
			this.PlayIdleAnimation();
		}));
	}

	public void PlayEatAnimation()
	{
		this.KillWaitCoroutine();
		this.PlayAnimation(animNameEat);
		this.waitCoroutine = this.block.StartCoroutine(this.WaitForFinishAnimation(animNameEat, delegate
		{
			this.PlayIdleAnimation();
		}));
	}

	private void PlayAnimation(string animName)
	{
		this.animation.Play(animName);
	}

	private IEnumerator WaitForFinishAnimation(string animName, Action callback)
	{
		while (this.animation.IsPlaying(animName))
		{
			yield return null;
		}
		// The callback may be null because the disappear wait passes none.
		if (callback != null)
		{
			callback();
		}
	}

	private void KillWaitCoroutine()
	{
		if (this.waitCoroutine != null)
		{
			this.block.StopCoroutine(this.waitCoroutine);
			this.waitCoroutine = null;
		}
	}
}
