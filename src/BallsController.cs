/*
 * Picks the single-ball or the shuriken controller by item type and forwards firing, guide,
 * home-reached and withdraw calls to whichever one is selected. It works out the ball count from
 * saved data. After a stage advance it waits for the hero to arrive and then refills both
 * controllers. If saved data says balls were in flight, it replays the shot from the saved touch
 * position instead of enabling input.
 */
using UnityEngine;
using System.Collections;

public class BallsController : MonoBehaviour {
	public UserInputBallControl InputControl;
    public float LastBallPosX {
        get {
            return SingleBallControl.LastBallPosX;
        }
    }

    bool needToFireAtLoad;
    Vector3 firePosAtLoad;

    public ShurikenCloneControl ShurikenControl;
    public SingleBallControl SingleBallControl;
    public BallControlInterface SelectedBallControl;

    public int BallCount { get; private set; }
    public void Init() {
        SingleBallControl.Init();
        ShurikenControl.Init();
        ResetBalls();
        // The saved count plus the offset is clamped to at least 1, so a zero or negative sum
        // still gives one ball.
        BallCount = GameInstance.Instance.SaveData.Data.BallCount + GameInstance.Instance.BallCountOffset;
        if (BallCount <= 0) {
            BallCount = 1;
        }
        // The pending fire is kept in fields and used once, in ReadyForNextStage.
        needToFireAtLoad = GameInstance.Instance.SaveData.Data.BallFired;
        if (needToFireAtLoad) {
            firePosAtLoad = new Vector3(GameInstance.Instance.SaveData.Data.LastTouchPosX,
                GameInstance.Instance.SaveData.Data.LastTouchPosY, 0);
        }
    }

    public void ResetBalls() {
        ShurikenControl.ResetBalls();
        SingleBallControl.ResetBalls();
    }

    public void OnBallReachedHome(Ball ball) {
        SelectedBallControl.OnBallReachedHome(ball);
    }

    public void OnNextStageReady() {
        StartCoroutine(ReadyForNextStage());
    }

    private IEnumerator ReadyForNextStage() {

        // Polls once per frame until the hero has reached its next position, and balls are added
        // only after that.
        while (!GameInstance.Instance.HeroControl.SelectedHero.HasReachedNextPos) {
            yield return null;
        }
        SingleBallControl.Init();
        ShurikenControl.Init();
        // Both controllers are filled to the same BallCount, so switching the item type keeps the
        // count.
        SingleBallControl.AddBalls(BallCount);
        ShurikenControl.AddBalls(BallCount);
        if (needToFireAtLoad) {
            // The flag is cleared before firing, so later stage advances take the normal input
            // path.
            needToFireAtLoad = false;
            BeginFireBallAnimation(firePosAtLoad);
        } else {
            InputControl.Enable();
            GameInstance.Instance.Inventory.Enable();
            GameInstance.Instance.SelectedItemControl.SelectItemType(ItemType.Ball);
        }
        
    }

    public void BeginFireBallAnimation(Vector3 touchPos) {
        GameInstance.Instance.SaveData.SaveTouchPos(touchPos);
        SelectedBallControl.BeginFireBallAnimation(touchPos);
    }

    public void FireBallsAfterHeroThrowAnimation() {
        SelectedBallControl.FireBallsAfterHeroThrowAnimation();
    }

    public void IncreaseBallCount() {
        BallCount++;
    }


    public void SetBallControl(ItemType type) {
        // The previous controller is hidden before the switch. The forwarding methods below need
        // this method to have run at least once, or SelectedBallControl is null.
        if (SelectedBallControl != null) {
            SelectedBallControl.Hide();
        }

        switch (type) {
            case ItemType.Ball:
                SelectedBallControl = SingleBallControl;
                SingleBallControl.SetType(ItemType.Ball);
                break;
            case ItemType.BounceBall:
                SelectedBallControl = SingleBallControl;
                SingleBallControl.SetType(ItemType.BounceBall);
                break;
            case ItemType.Shuriken:
                SelectedBallControl = ShurikenControl;
                break;
            case ItemType.Fireball:
                SelectedBallControl = SingleBallControl;
                // Shuriken does not touch SingleBallControl's type. The other three item types all
                // share SingleBallControl.
                SingleBallControl.SetType(ItemType.Fireball);
                break;
        }
        SelectedBallControl.Show();
    }

    public void SetGuideBalls(Vector3 touchPos) {
        SelectedBallControl.SetGuideBalls(touchPos);
    }

    public void ClearGuideBalls() {
        SelectedBallControl.ClearGuideBalls();
    }

    public Vector3 GetBaseBallPos() {
        return SelectedBallControl.GetBaseBallPos();
    }

    public void WithdrawBalls() {
        SelectedBallControl.Withdraw();
    }
}
