/*
 * Fires shuriken balls from every launch point at once. One coroutine per list launches ballCount
 * shots 0.05 s apart and reuses the list's balls in turn when the count is larger than the list.
 * Only the last list's coroutine shows the speed and withdraw control, either after 2 s of firing
 * or at the end. Withdraw sets a flag that each coroutine checks after its wait, which stops
 * further shots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShurikenFireControl {
    private const float fireBallIntervalInSec = .05f;
    private const float showSpeedControlLimitInSec = 2f;

    Vector3 userTouchPos;
    public int BallFiredCount { get; private set; }
    bool withdrawed;

    public void BeginFireBallAnimation(Vector3 touchPos) {
        userTouchPos = touchPos;
        GameInstance.Instance.SelectedItemControl.ShurikenControl.BeginThrowBall();
    }

    public void FireBalls(List<Transform> basePosList, List<List<Ball>> ballList, int ballCount) {
        withdrawed = false;
        BallFiredCount = 0;
        for (int i = 0; i < ballList.Count; i++) {
            Vector3 basePos = basePosList[i].position;
            Vector3 targetPos = userTouchPos;
            targetPos.x += ItemUseControlShuriken.ClonePosXList[i];
            List<Ball> balls = ballList[i];
            bool showSpeecControl = false;
            // Only the last list shows the control, so it appears once rather than once per list.
            if (i == ballList.Count - 1) {
                showSpeecControl = true;
            }
            GameInstance.Instance.StartCoroutine(FireBallCoroutineForEachList(basePos, targetPos, balls, showSpeecControl, ballCount));
        }
    }

    public IEnumerator FireBallCoroutineForEachList (Vector3 basePos, Vector3 targetPos, List<Ball> balls, bool showSpeecControl, int ballCount) {
        float elapsedTime = 0;
        bool speedControlShown = false;
        for (int i = 0; i < ballCount; i++) {

            // 사실 i개 공이 나가는 도중에는 i+1 번째 공을 보여주면 안됨. 보여주고 쏴버려서 나가는 도중에 이미 +1번째 공이 보이게 되있음.
            if ((i < (ballCount - 1)) && ((i + 1) >= balls.Count)) {
                // This runs only when the next shot index lies past the list, so (i+1) % Count
                // wraps to a reused ball; with 3 balls and i = 2, ball 0 is shown again.
                Ball nextBall = balls[(i + 1) % balls.Count];
                nextBall.Show();
            }


            // Shots wrap over the list, so a list of 20 balls can fire 50 shots by reusing its
            // balls.
            Ball ball = balls[i%balls.Count];
            ball.Fire(basePos, targetPos);
            BallFiredCount++;
            // Every list's coroutine writes the same remaining count, ballCount minus the shots so
            // far.
            GameInstance.Instance.ShurikenBallCountNumber.Set(ballCount - i - 1);
            yield return new WaitForSeconds(fireBallIntervalInSec);
            if (withdrawed) {
                yield break;
            }
            if (!speedControlShown && showSpeecControl) {
                // Time is counted only across waits, so with 0.05 s spacing the control appears
                // after about 40 shots.
                elapsedTime += fireBallIntervalInSec;
                if (elapsedTime > showSpeedControlLimitInSec) {
                    GameInstance.Instance.FiredBallSpeedAndWithdrawControl.Show();
                    speedControlShown = true;
                }
            }
        }
        // A volley that ends before the time limit still shows the control once at the end, unless
        // it was withdrawn and broke out earlier.
        if (!speedControlShown && showSpeecControl) {
            GameInstance.Instance.FiredBallSpeedAndWithdrawControl.Show();
        }
    }
    

    public void Withdraw() {
        withdrawed = true;
    }

    
}
