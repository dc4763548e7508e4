/*
 * Drives one hero character. It places the hero relative to BasePosition, runs it to new x
 * positions through HeroMoveControl, plays animations through HeroAnimationControl and leaves
 * death and revival to HeroDeadControl. Callers can poll HasReachedNextPos to see whether a move
 * has finished, and Die waits for any running move before starting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hero : MonoBehaviour
{
    private const float xPosOffset = 0.333f;

    public HeroAnimationControl AnimationControl;
    private HeroMoveControl moveControl;
    private HeroDeadControl deadControl;

    public bool HasReachedNextPos { get; private set; }
    public Transform Body;
    public HeroType Type;
    private Vector3 revealPos;
    private bool isShown;

    public static Vector3 BasePosition = new Vector3(0.0f, -4.8f, 0.0f);

    void Awake()
    {
        moveControl = new HeroMoveControl(Body);
        deadControl = new HeroDeadControl(Body, AnimationControl);
    }

    public void Init(float xPos)
    {
        var pos = BasePosition;
        // Every x position is shifted by 0.333, both here and in SetToNextPos.
        pos.x += xPosOffset + xPos;

        revealPos = pos;
        // Clearing the flag makes Reveal run during Init even if the hero was already shown.
        isShown = false;
        Reveal();

        deadControl.Revive();
        HasReachedNextPos = true;
    }

    public void AddHeroBuff()
    {
        GameInstance.Instance.BuffControl.Add(Type);
    }

    public void Reveal()
    {
        if (isShown == false)
        {
            isShown = true;
            Body.position = revealPos;
            gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        if (isShown == true)
        {
            isShown = false;
            // The body's world position is remembered so the next Reveal puts it back there; its
            // local offset is then cleared.
            revealPos = Body.position;
            Body.localPosition = Vector3.zero;
            gameObject.SetActive(false);
        }
    }

    public void SetToNextPos(float xPos)
    {
        HasReachedNextPos = false;
        AnimationControl.PlayRunAnimation();
        var destPos = xPos + xPosOffset;
        moveControl.Move(destPos, () =>
        {
            AnimationControl.PlayIdleAnimation();
            HasReachedNextPos = true;
        });
    }

    public void SetIdle()
    {
        AnimationControl.PlayIdleAnimation();
    }

    public void BeginThrowBallWithoutWait()
    {
        AnimationControl.PlayThrowAnimationWithoutWait();
    }

    public void BeginThrowBall()
    {
        AnimationControl.PlayThrowAnimation();
    }

    public void Die(System.Action callback)
    {
        StartCoroutine(WaitMoveDone(() => { deadControl.Die(callback); }));
    }

    private IEnumerator WaitMoveDone(System.Action callback)
    {
        // Waits frame by frame for the move to end. This runs as a coroutine, so the hero's
        // GameObject must be active.
        while (moveControl.MoveBegin == true)
        {
            yield return null;
        }
        callback();
    }
}
