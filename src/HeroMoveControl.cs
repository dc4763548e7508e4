/*
 * Moves a hero body along x with a linear HOTween tween whose duration grows with distance. The
 * body is first turned sideways toward the target. When the tween completes, the construction-time
 * rotation is restored and the caller's callback runs. MoveBegin stays true from the start of Move
 * until after that callback.
 */
using UnityEngine;
using Holoville.HOTween;

public class HeroMoveControl
{
    private static Vector3 leftHeadedRotaion = new Vector3(0f, 90f, 40f);
    private static Vector3 rightHeadedRotaion = new Vector3(0f, -90f, -40f);

    private Transform body;
    private Quaternion originalRotation;

    private const float animDurationPer1Meter = 0.2f;

    public bool MoveBegin = false;

    public HeroMoveControl(Transform body)   
    {       
        this.body = body;
        originalRotation = body.localRotation;
    }

    public void Move(float xPos, System.Action callback)
    {
        MoveBegin = true;
        HeadToTheTargetPos(xPos);

        Vector3 currentPosition = body.position;
        float xDist = Mathf.Abs(xPos - currentPosition.x);
        // The duration is 0.2 s per unit of x distance. For example, moving from x=1 to x=-2
        // covers 3 units and takes 0.6 s. Moving to the current x gives a zero-length tween.
        float animDuration = animDurationPer1Meter * xDist;

        Vector3 targetPos = currentPosition;
        targetPos.x = xPos;

        HOTween.To(
            (System.Object)body,    // Target
            animDuration,             // Duration
            new TweenParms()        // Options
            .Prop("position",targetPos)  // Destination
            .Ease(EaseType.Linear)
            .OnComplete(() =>
            {
                HeadToBattleField();
                // MoveBegin is cleared only after the callback, so code inside the callback still
                // sees a move in progress.
                callback();

                MoveBegin = false;
            }));
    }

    private void HeadToTheTargetPos(float tarPos)
    {
        float heroXPos = body.position.x;

        // A target equal to the current x takes the else branch and uses rightHeadedRotaion.
        if (tarPos > heroXPos)
        {
            body.localRotation = Quaternion.Euler(leftHeadedRotaion);
        }
        else
        {
            body.localRotation = Quaternion.Euler(rightHeadedRotaion);
        }
    }

    private void HeadToBattleField()
    {
        body.localRotation = originalRotation;
    }
}
