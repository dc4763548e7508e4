/*
 * Each ball hitting this wall loses one bounce; at zero it goes to BallsController as returned
 * home, otherwise it keeps moving.
 */
using UnityEngine;

public class BottomWall : MonoBehaviour
{
    public void OnCollisionEnter2D(Collision2D collision)
    {
        var ball = collision.collider.gameObject.GetComponent<Ball>();
        if (ball != null)
        {
            ball.BounceCount--;
            if (ball.BounceCount == 0)
            {
                GameInstance.Instance.BallsController.OnBallReachedHome(ball);
            }
            else
            {
                // A ball with bounces left reverts to the plain Ball type.
                ball.ChangeType(ItemType.Ball);
            }
        }
    }
}
