using UnityEngine;

/// <summary>
/// The ball set BallsController drives: single balls or shuriken clones.
/// </summary>
public interface BallControlInterface
{
    void OnBallReachedHome(Ball ball);

    void BeginFireBallAnimation(Vector3 touchPos);

    void FireBallsAfterHeroThrowAnimation();

    void Show();

    void Hide();

    void SetGuideBalls(Vector3 touchPos);

    void ClearGuideBalls();

    Vector3 GetBaseBallPos();

    void Withdraw();
}
