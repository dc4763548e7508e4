/*
 * Manages a row of shuriken launch points, each with its own list of balls, and implements the
 * ball-control interface for the shuriken item. Each point gets balls up to the ball count, capped
 * at a screen-filling maximum, and balls in one list ignore collisions with each other. Firing is
 * handed to ShurikenFireControl, which fires all lists at once. Arrivals go to
 * ShurikenHomeReachedControl, whose total is the ball count times the clone count. Hide moves the
 * launch points off camera, and Show puts them back on the launch row.
 */
using UnityEngine;
using System.Collections.Generic;

//표창 그림자.
//꼭 자신이 던진 표창 개수 이상을 보여줄 필요는 없지만, 여러개를 던지면
//표창들이 블럭과 부딪혀서 표창이 튀어나가버리곤 하니까 보여주자.
public class ShurikenCloneControl : MonoBehaviour, BallControlInterface {
    public List<Transform> shurikenPosObjs;

    List<List<Ball>> shurikenClones = new List<List<Ball>>();

    public List<GuideBallsControl> GuideBallsControls;

    bool isShown;

    public void Awake() {
        // There is one list per clone, and shurikenPosObjs, GuideBallsControls and ClonePosXList
        // are indexed with the same i as these lists.
        for (int i = 0; i < ItemUseControlShuriken.ShurikenCloneCount; i++) {
            shurikenClones.Add(new List<Ball>());
        }

        // isShown is forced to true so that Hide actually runs and parks the launch points off
        // camera.
        isShown = true;
        Hide();
    }

    public void Init() {
        homeReachedBallControl.Init();
    }

    public void ResetBalls() {
        // Flags any running fire coroutines to stop before their balls go back to the pool.
        fireBallControl.Withdraw();
        for (int i = 0; i < shurikenClones.Count; i++) {
            List<Ball> balls = shurikenClones[i];
            for (int j = 0; j < balls.Count; j++) {
                Ball ball = balls[j];
                ball.KillReturnTween();
                ball.StopWithoutAnimation(0);
                GameInstance.Instance.ResourceControlManager.BallResourceControl.RemoveBall(ball);
            }
            balls.Clear();
        }
    }


    int ballCount;
    public void AddBalls(int ballCount) {
        this.ballCount = ballCount;
        // Only list 0 is checked because AddNewBall grows all lists together; with a count of 5
        // and 3 balls, two new balls go to each list. A lower count adds and removes nothing.
        if (shurikenClones[0].Count >= GameInstance.Instance.ControlConstants.MaxShurikenBallToFillScreen) {
            return;
        }
        int addCount = ballCount - shurikenClones[0].Count;
        for (int i = 0; i < addCount; i++) {
            AddNewBall();
        }

    }

    private void AddNewBall() {
        for (int i = 0; i < ItemUseControlShuriken.ShurikenCloneCount; i++) {
            List<Ball> balls = shurikenClones[i];
            // Returns at the first full list, so later lists get no ball on this call.
            if (balls.Count >= GameInstance.Instance.ControlConstants.MaxShurikenBallToFillScreen) {
                return;
            }
            Transform posObj = shurikenPosObjs[i];
            var ball = GameInstance.Instance.ResourceControlManager.BallResourceControl.CreateBall();
            ball.transform.parent = posObj;
            // The list position becomes the BallIndex, and each new ball then ignores collisions
            // with every earlier ball in its list, in both directions.
            ball.Create(balls.Count, posObj.position.x, ItemType.Shuriken);
            for (int j = 0; j < balls.Count; j++) {
                Ball preBal = balls[j];
                preBal.IgnoreBallCollision(ball);
                ball.IgnoreBallCollision(preBal);
            }
            balls.Add(ball);
        }

    }

    ShurikenFireControl fireBallControl = new ShurikenFireControl();
    public void BeginFireBallAnimation(Vector3 touchPos) {
        fireBallControl.BeginFireBallAnimation(touchPos);
    }

    public void FireBallsAfterHeroThrowAnimation() {
        // The fired flag on the item control lets this fire at most once while that flag is set.
        if (!GameInstance.Instance.SelectedItemControl.ShurikenControl.IsBallFired) {
            GameInstance.Instance.SelectedItemControl.ShurikenControl.OnBallFired();
            fireBallControl.FireBalls(shurikenPosObjs, shurikenClones, ballCount);
        }
    }

    ShurikenHomeReachedControl homeReachedBallControl = new ShurikenHomeReachedControl();
    public void OnBallReachedHome(Ball ball) {
        // The total is ballCount for each clone list; with 4 balls and 3 clones, 12 arrivals would
        // end the stage.
        homeReachedBallControl.OnBallReachedHome(ball, ballCount * ItemUseControlShuriken.ShurikenCloneCount);
    }

    public void Show() {
        if (!isShown) {
            isShown = true;
            Vector3 pos = Ball.BallInitPosition;
            for (int i = 0; i < shurikenPosObjs.Count; i++) {

                // Each launch point is placed on the launch row at its clone's x value.
                pos.x = ItemUseControlShuriken.ClonePosXList[i];
                shurikenPosObjs[i].transform.position = pos;

                List<Ball> balls = shurikenClones[i];
                for (int j = 0; j < balls.Count; j++) {
                    Ball ball = balls[j];
                    ball.Show();
                }
            }
            
            SetCountUI();
        }
    }

    public void Hide() {
        if (isShown) {
            isShown = false;
            for (int i = 0; i < shurikenPosObjs.Count; i++) {
                shurikenPosObjs[i].transform.position = GameInstance.Instance.ControlConstants.CameraInvisiblePosition;
            }
        }
    }

    public void SetGuideBalls(Vector3 touchPos) {
        for (int i = 0; i < GuideBallsControls.Count; i++) {
            Vector3 ballOriPos = shurikenPosObjs[i].position;
            Vector3 targetPos = touchPos;
            // Each guide aims at the touch point shifted by that clone's x value, the same target
            // FireBalls uses.
            targetPos.x += ItemUseControlShuriken.ClonePosXList[i];
            GuideBallsControls[i].SetGuide(ballOriPos, targetPos);
        }
    }

    public void ClearGuideBalls() {
        for (int i = 0; i < GuideBallsControls.Count; i++) {
            GuideBallsControls[i].Clear();
        }
    }

    public void SetCountUI() {
        GameInstance.Instance.ShurikenBallCountNumber.Set(ballCount);
    }

    public Vector3 GetBaseBallPos() {
        // Index 4 is the reference launch point, so at least five launch points are needed.
        return shurikenPosObjs[4].position;
    }

    public void Withdraw() {
        fireBallControl.Withdraw();
        // The fired count is read right after the coroutines are flagged, and the rest of the
        // total is counted home at once. Balls already in flight still report home on their own.
        homeReachedBallControl.WithdrawBalls(fireBallControl.BallFiredCount, ballCount * ItemUseControlShuriken.ShurikenCloneCount);
    }
}
