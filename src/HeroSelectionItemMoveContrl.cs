/*
 * Animates one transform between ring slots. Move tweens a plain float with HOTween and, in
 * OnUpdate, turns that value into a point on a quarter circle centred on the corner shared by
 * start and target, snapping to the target on completion. MoveFail shakes the transform toward a
 * point a fifth of the way to the target. The last tweener started is kept so CheckTweenerDone can
 * report whether it finished.
 */
using Holoville.HOTween;
using UnityEngine;

public class HeroSelectionItemMoveContrl
{
    class TweenTarget
    {
        public float Value;
    }

    private const float moveDuration = 0.3f;
    private const float failMoveDuration = 0.15f;
    private Tweener tweener;
    private Transform targetTransform;
    private TweenTarget tweenTarget = new TweenTarget();
    private TweenTarget tweenTargetAft = new TweenTarget();

    public HeroSelectionItemMoveContrl(Transform transform)
    {
        targetTransform = transform;
    }

    public void Move(Vector3 basePos, Vector3 tarPos)
    {
        // A start with x equal to zero is treated as a bottom or top slot: x is tweened and y
        // derived; any other start tweens y and derives x.
        if (basePos.x == 0)
        {
            // The arc radius is the horizontal gap; the direction is +1 or -1 and needs the start
            // and target y to differ.
            float distanceX = Mathf.Abs(tarPos.x - basePos.x);
            var radiusPow = distanceX * distanceX;
            float distanceY = tarPos.y - basePos.y;
            float yDirection = distanceY / Mathf.Abs(distanceY);
            tweenTarget.Value = basePos.x;
            tweener = HOTween.To(tweenTarget, moveDuration, new TweenParms().
                Prop("Value", tarPos.x).
                OnUpdate(() => {
                    // Example from (0,-2) to (-2,0): radius squared is 4 and direction +1; at x=0
                    // the offset is 2 so y=-2, at x=-2 the offset is 0 so y=0, tracing a quarter
                    // circle about (0,0).
                    var positionX = tweenTarget.Value - basePos.x;
                    var radius = radiusPow - positionX * positionX;

                    // Rounding can push the squared offset past the squared radius; clamping keeps
                    // Sqrt from returning NaN.
                    if (radius < 0)
                    {
                        radius = 0;
                    }

                    var movedY = Mathf.Sqrt(radius) * yDirection;
                    // Copying basePos keeps its z for the whole tween.
                    var pos = basePos;
                    pos.x = tweenTarget.Value;
                    pos.y = tarPos.y;
                    pos.y -= movedY;
                    targetTransform.position = pos;
                }).
                OnComplete(() => targetTransform.position = tarPos));
            return;
        }

        else
        {
            // Left and right slots use the same arc with the axes swapped: y is tweened and x is
            // derived.
            float distanceY = Mathf.Abs(tarPos.y - basePos.y);
            var radiusPow = distanceY * distanceY;
            float distanceX = tarPos.x - basePos.x;
            float xDirection = distanceX / Mathf.Abs(distanceX);
            tweenTarget.Value = basePos.y;
            tweener = HOTween.To(tweenTarget, moveDuration, new TweenParms().
                Prop("Value", tarPos.y).
                OnUpdate(() => {
                    var positionY = tweenTarget.Value - basePos.y;
                    var radius = radiusPow - positionY * positionY;

                    if (radius < 0)
                    {
                        radius = 0;
                    }

                    var movedX = Mathf.Sqrt(radius) * xDirection;
                    var pos = basePos;
                    pos.y = tweenTarget.Value;
                    pos.x = tarPos.x;
                    pos.x -= movedX;
                    targetTransform.position = pos;
                }).
                OnComplete(() => targetTransform.position = tarPos));
            return;
        }
    }

    public void MoveFail(Vector3 basePos, Vector3 tarPos)
    {
        if (basePos.x == 0)
        {
            float distanceX = tarPos.x - basePos.x;
            // This is a coordinate, not a distance: start x plus 20 percent of the gap, so (0,-2)
            // toward (-2,0) gives a shake target of (-0.4,-2).
            float moveDistance = basePos.x + distanceX * 0.2f;
            var tempPos = basePos;
            tempPos.x = moveDistance;
            // The shake replaces the stored tweener, so CheckTweenerDone then reports on the
            // shake.
            tweener = HOTween.Shake(targetTransform, failMoveDuration, new TweenParms().Prop("position", tempPos), 0.2f, 0.06f);
        }
        else
        {
            float distanceY = tarPos.y - basePos.y;
            float moveDistance = basePos.y + distanceY * 0.2f;
            var tempPos = basePos;
            tempPos.y = moveDistance;
            tweener = HOTween.Shake(targetTransform, failMoveDuration, new TweenParms().Prop("position", tempPos), 0.2f, 0.06f);
        }
    }

    public bool CheckTweenerDone()
    {
        // No tween started yet counts as done.
        if (tweener == null)
        {
            return true;
        }

        return tweener.isComplete;
    }
}
