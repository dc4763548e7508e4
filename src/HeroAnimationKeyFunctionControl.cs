/*
 * Relays one call to the balls controller so that the balls are fired.
 */
using UnityEngine;

public class HeroAnimationKeyFunctionControl : MonoBehaviour
{
    public void ThrowBallByAnimation()
    {
        GameInstance.Instance.BallsController.FireBallsAfterHeroThrowAnimation();
    }
}
