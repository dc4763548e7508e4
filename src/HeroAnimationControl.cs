/*
 * Plays named clips on a legacy Animation component. For the dead, get and throw clips it also
 * starts a coroutine that waits for the clip to stop and then runs a follow-up. For dead the
 * follow-up is the caller's callback; for get and throw it returns the hero to the idle clip.
 */
using System.Collections;
using UnityEngine;

public class HeroAnimationControl : MonoBehaviour
{
    private const string animNameIdle = "idle00";
    private const string animNameIdle2 = "idle01";
    private const string animNameGet = "get";
    private const string animNameDead = "dead";
    private const string animNameRun = "run";
    private const string animNameThrow = "throw";

    public Animation Animation;

    public void PlayIdleAnimation()
    {
        PlayAnimation(animNameIdle);
    }

    public void PlayIdleAnimation2()
    {
        PlayAnimation(animNameIdle2);
    }

    /// <summary>
    /// callback is invoked without a null check, so it must be non-null.
    /// </summary>
    public void PlayDeadAnimation(System.Action callback)
    {
        PlayAnimation(animNameDead);
        StartCoroutine(WaitForFinishAnimation(animNameDead, () =>
        {
            callback();
        }));
    }

    public void PlayGetAnimation()
    {
        PlayAnimation(animNameGet);
        StartCoroutine(WaitForFinishAnimation(animNameGet, () =>
        {
            PlayIdleAnimation();
        }));
    }

    public void PlayRunAnimation()
    {
        PlayAnimation(animNameRun);
    }

    public void PlayThrowAnimation()
    {
        PlayAnimation(animNameThrow);
        StartCoroutine(WaitForFinishAnimation(animNameThrow, () =>
        {
            PlayIdleAnimation();
        }));
    }

    /// <summary>
    /// Plays throw without queuing the return to idle, so whatever plays next is left to the
    /// caller.
    /// </summary>
    public void PlayThrowAnimationWithoutWait()
    {
        PlayAnimation(animNameThrow);
    }

    private void PlayAnimation(string animName)
    {
        Animation.Play(animName);
    }

    /// <summary>
    /// The first check runs inside StartCoroutine. If the clip is not playing at that moment, the
    /// callback runs at once. If another clip replaces this one, the loop ends on the next frame.
    /// </summary>
    private IEnumerator WaitForFinishAnimation(string animName, System.Action callback)
    {
        while (Animation.IsPlaying(animName))
        {
            yield return null;
        }

        callback();
    }
}
