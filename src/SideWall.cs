using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Catches a ball stuck bouncing between the side walls: after hitsToBecomeMimicTarget wall hits
/// with no block hit, the ball becomes a mimic target. Detection then pauses until Enable, so only
/// one temporary mimic is placed at a time.
/// </summary>
public class SideWall : MonoBehaviour
{
    private const int hitsToBecomeMimicTarget = 6;

    /// <summary>
    /// Wall hits per ball index since that ball last hit a block.
    /// </summary>
    private Dictionary<int, int> hitCounts = new Dictionary<int, int>();
    private bool detecting;

    public void Init()
    {
        Clear();
    }

    /// <summary>
    /// Called when the next stage loads: counts forgotten, detection on.
    /// </summary>
    public void Clear()
    {
        hitCounts.Clear();
        detecting = true;
    }

    /// <summary>
    /// Called once the temporary mimic is placed.
    /// </summary>
    public void Enable()
    {
        Clear();
    }

    public void BallHitABlock(int ballIndex)
    {
        hitCounts.Remove(ballIndex);
    }

    public void HitByBall(Ball ball)
    {
        int count;
        hitCounts.TryGetValue(ball.BallIndex, out count);
        count++;
        hitCounts[ball.BallIndex] = count;

        if (detecting && count >= hitsToBecomeMimicTarget)
        {
            detecting = false;
            hitCounts.Remove(ball.BallIndex);
            ball.SetAsMimicTarget();
        }
    }
}
