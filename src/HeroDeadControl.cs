/*
 * On death, turns a hero's body toward the user and plays the dead clip, passing the caller's
 * callback on to run when the clip ends. On revival, plays idle and restores the original
 * rotation.
 */
using UnityEngine;

public class HeroDeadControl
{    
    private static Vector3 userHeadedRotaion = new Vector3(40f, 0f, 0f);

    private Transform body;
    private HeroAnimationControl animationControl;
    private Quaternion originalRotation;

    public HeroDeadControl(Transform body, HeroAnimationControl animControl)   
    {       
        this.body = body;
        this.animationControl = animControl;

        // Captured once at construction, so Revive returns to the rotation the body had here, not
        // to any later rotation.
        originalRotation = body.localRotation;
    }

    public void Die(System.Action callback)
    {
        HeadToUser();
        animationControl.PlayDeadAnimation(callback);
    }

    public void Revive()
    {
        animationControl.PlayIdleAnimation();
        HeadToBattleField();
    }

    private void HeadToUser()
    {
        body.localRotation = Quaternion.Euler(userHeadedRotaion);
    }

    private void HeadToBattleField()
    {
        body.localRotation = originalRotation;
    }
}
