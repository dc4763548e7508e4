/*
 * Counts shuriken arrivals, parking each ball hidden under its launch point. When the total is
 * reached it records a multi-ball use and advances the stage.
 */
using UnityEngine;

public class ShurikenHomeReachedControl {
    int homeReachedBallCount;

    public void Init() {
        homeReachedBallCount = 0;
    }

    public void OnBallReachedHome(Ball ball, int ballMaxCount) {
        if (ball != null) {
            ball.OnReturnedHome();
            ball.StopWithoutAnimation(ball.transform.parent.position.x);
            ball.Hide();
        }
        
        homeReachedBallCount++;
        if (homeReachedBallCount == ballMaxCount) {
            GameInstance.Instance.SaveData.IncMultiBallUsedCount();
            GameInstance.Instance.StageManager.NextStage();
            GameInstance.Instance.FiredBallSpeedAndWithdrawControl.Hide();
        }
    }

    public void WithdrawBalls(int firedCount, int ballCount) {
        int unfiredBallCount = ballCount - firedCount;
        for (int i = 0; i < unfiredBallCount; i++) {
            // Null stands for an unfired ball that is only counted; a total of 20 with 12 fired
            // adds 8 counts.
            OnBallReachedHome(null, ballCount);
        }
    }
}
