/*
 * A projectile that sits at its launch row, is fired in the touch direction at a fixed speed,
 * reacts to blocks and walls, and is sent back to a home x either by a position tween or
 * instantly. On each hit its item type and the block type decide whether it reports home to the
 * balls controller. A ball marked as a mimic target watches its x every frame and, when it crosses
 * the stage centre, spawns a temporary mimic at its height and re-enables the side wall.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class Ball : MonoBehaviour {
    public int BallIndex { get; private set; }
	public bool IsFired { get; private set; }
    public bool IsReturnedHome { get; private set; }
    private const float strength = 12f;
    private const float radius = .15f;
    public float Radius { get { return radius; } }
    [HideInInspector]
    public Collider2D[] IgnoreCollisionTargets;

    public Collider2D Collider;
    public Renderer Renderer;
    public Transform Transform;
    public Rigidbody2D Rigidbody;
    public BallTypeControl TypeControl;
    public int BounceCount;
    bool isMimicTarget;

    float lastXPosition;

    Tweener returnTween;

    /// <summary>
    /// The type is set before the collider is set up, and the collider stays off until Fire, so an
    /// idle ball collides with nothing.
    /// </summary>
    public void Create(int index, float initXPos, ItemType type) {
        ChangeType(type);
        SetIgnoreCollisionTarget();
        CircleCollider2D col = (CircleCollider2D)Collider;
        col.radius = radius;

        BallIndex = index;
		Collider.enabled = false;

        InitializePosition(initXPos);
    }

    public void ChangeType(ItemType type) {
        TypeControl.Set(type);
    }

    private void InitializePosition(float xPos) {
        Transform.localPosition = Vector3.zero;
        Vector3 pos = Transform.position;
        pos.x = xPos;
        Transform.position = pos;
    }

    /// <summary>
    /// Only the direction matters, because the gap is normalised and then scaled to strength: a gap
    /// of (3,4) or (30,40) both give (7.2, 9.6). A zero gap normalises to zero, which gives zero
    /// velocity.
    /// </summary>
    public static Vector2 GetVelocity(Vector3 basePos3D, Vector3 touchPos3D) {
        Vector2 touchPos = new Vector2(touchPos3D.x, touchPos3D.y);
        Vector2 basePos = new Vector2(basePos3D.x, basePos3D.y);

        Vector2 gap = touchPos - basePos;
        Vector2 vel = gap.normalized * strength;

        return vel;
    }

    public void Fire(Vector3 basePos, Vector3 touchPos) {
        Vector2 vel = GetVelocity(basePos,touchPos);
        Rigidbody.velocity = vel;
        Collider.enabled = true;
        // Every fired ball starts with a BounceCount of 1, and only bounce balls get the
        // configured limit instead.
        BounceCount = 1;
        if (TypeControl.Type == ItemType.BounceBall) {
            BounceCount = GameInstance.Instance.ControlConstants.BounceBallBounceLimit;
        }
        IsFired = true;
    }

    public void ReadyForFire() {
        IsReturnedHome = false;
    }

    public void OnReturnedHome() {
        IsReturnedHome = true;
    }

    private void SetIgnoreCollisionTarget() {
        for (int i = 0; i < IgnoreCollisionTargets.Length; i++) {
            Collider2D traget = IgnoreCollisionTargets[i];
            Physics2D.IgnoreCollision(Collider, traget);
        }
    }

    public void IgnoreBallCollision(Ball ball) {
        Physics2D.IgnoreCollision(Collider, ball.Collider);
    }

    private void SetVelocityZero() {
        Rigidbody.velocity = Vector2.zero;
    }

    public void StopAndGoHomeFromBase(float xPos) {
        // y is snapped to the launch row and the current x is kept, so the return tween starts
        // from the launch row.
        Vector3 pos = transform.position;
        pos.y = BallInitPosition.y;
        Transform.position = pos;
        StopAndGoHomeFromCurrentPos(xPos);
    }

    public static Vector3 BallInitPosition = new Vector3(0,-4.7f,-1.1f);
    public void StopAndGoHomeFromCurrentPos(float xPos) {
        SetVelocityZero();
		IsFired = false;
		Collider.enabled = false;

        Vector3 curPos = transform.position;

        Vector3 desPos = BallInitPosition;
        desPos.x = xPos;
        float duration = GameInstance.Instance.ControlConstants.BallMoveToHomeDuration;
        // The tween handle is kept so that KillReturnTween can stop it, as ResetBalls does before
        // it calls StopWithoutAnimation.
        returnTween = HOTween.To(Transform, duration, new TweenParms().Prop("position", desPos));

        isMimicTarget = false;
    }

    public void KillReturnTween() {
        if (returnTween != null) {
            returnTween.Kill();
        }
        returnTween = null;
    }

    public void StopWithoutAnimation(float xPos) {
        SetVelocityZero();

        Vector3 desPos = BallInitPosition;
        desPos.x = xPos;
		IsFired = false;
        Transform.position = desPos;
		Collider.enabled = false;
    }

	/// <summary>
	/// Solid collisions go through the trigger handler, so fireballs, which are triggers, and the
	/// other types, which are solid, share one hit path.
	/// </summary>
	public void OnCollisionEnter2D(Collision2D collision) {
		OnTriggerEnter2D(collision.collider);
	}

    public void OnTriggerEnter2D(Collider2D collider) {
        // The Block component is looked up on the parent of the hit collider, not on the collider
        // itself.
        Block block = collider.transform.parent.GetComponent<Block>();
        if (block != null) {
            block.OnHit(TypeControl.Type);
            if (block.Type == BlockType.Mimic) {
                // At a mimic, a shuriken always goes home. Any other type goes home unless a buff
                // shuts the mimic's mouth or the ball is a fireball.
                if (TypeControl.Type == ItemType.Shuriken || 
                    !(BuffProcedure.ShutMimicsMouth() || TypeControl.Type == ItemType.Fireball)) {
                    GameInstance.Instance.BallsController.OnBallReachedHome(this);
                }
            } else {
                // On other blocks, only shurikens, or any ball that hits a temporary mimic, end
                // their flight.
                if (TypeControl.Type == ItemType.Shuriken || block.Type == BlockType.MimicTemp) {
                    GameInstance.Instance.BallsController.OnBallReachedHome(this);
                }
            }
            GameInstance.Instance.SideWall.BallHitABlock(BallIndex);
        } else {
            if (TypeControl.Type == ItemType.Shuriken) {
                GameInstance.Instance.BallsController.OnBallReachedHome(this);
                return;
            }
            // A fireball passes through blocks but ends its flight on any collider whose name
            // contains "wall", in any letter case.
            if (TypeControl.Type == ItemType.Fireball && collider.transform.name.ToLower().Contains("wall")) {
                GameInstance.Instance.BallsController.OnBallReachedHome(this);
                return;
            }
            SideWall wall = collider.transform.GetComponent<SideWall>();
            if (wall != null)
                wall.HitByBall(this);
        }
    }

    public void SetAsMimicTarget() {
        isMimicTarget = true;
        lastXPosition = transform.position.x;
    }

    void Update() {
        if (isMimicTarget) {
            float xPos = transform.position.x;
            float center = GameInstance.Instance.ControlConstants.CenterXPosOfStage;
            // A crossing is a sign change of the offset from centre against the x recorded when
            // the ball was marked, which is not updated each frame. For example, with centre 0, a
            // marked x of -0.3 and a current x of 0.2, the product is negative.
            if ( xPos == center || ( (xPos - center) * (lastXPosition - center) < 0 )) {
                GameInstance.Instance.TemporaryMimicManager.AddTemporaryMimic(transform.position.y);
                isMimicTarget = false;
                GameInstance.Instance.SideWall.Enable();
            }
        }
    }

    /// <summary>
    /// Show and Hide switch only the renderer, so physics and collider state stay as they are.
    /// </summary>
    public void Show() {
        Renderer.enabled = true;
    }
    public void Hide() {
        Renderer.enabled = false;
    }
}
