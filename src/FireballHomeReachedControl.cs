/*
 * Counts fireballs as they come home, parking each one hidden at the saved base x, and moves to
 * the next stage when the count reaches the total.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireballHomeReachedControl {
    int homeReachedBallCount;
    float baseXPos;

    public void Init() {
        homeReachedBallCount = 0;
        baseXPos = GameInstance.Instance.SaveData.Data.LastBallPositionX;
    }

    public void OnBallReachedHome(Ball ball, int ballMaxCount) {
        ball.OnReturnedHome();
        ball.StopWithoutAnimation(baseXPos);
        ball.Hide();
        
        homeReachedBallCount++;
        // Because the check uses ==, arrivals past the total trigger nothing more.
        if (homeReachedBallCount == ballMaxCount) {
            GameInstance.Instance.StageManager.NextStage();
            GameInstance.Instance.FiredBallSpeedAndWithdrawControl.Hide();
            GameInstance.Instance.SaveData.IncLaserBallUsedCount();
        }
    }

    public void WithdrawBalls(List<Ball> balls) {
        int ballMaxCount = balls.Count;

        for (int i = 0; i < ballMaxCount; i++) {
            Ball ball = balls[i];
            // Balls that are neither in flight nor already home are counted in, each toward the
            // same total, balls.Count.
            if (!ball.IsFired && !ball.IsReturnedHome) {
                OnBallReachedHome(ball, ballMaxCount);
            }
        }
    }
}
