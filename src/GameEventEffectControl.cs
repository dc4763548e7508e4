/*
 * Activates the revive effect, plays its animation and deactivates the effect again once the
 * animation stops.
 */
using UnityEngine;
using System.Collections;

public class GameEventEffectControl : MonoBehaviour
{
    public GameObject ReviveEffect;
    public Animation ReviveAnimation;

    public void ShowReviveEffect()
    {
        ReviveEffect.SetActive(true);
        ShowEffect();
    }

    private void ShowEffect()
    {
        ReviveAnimation.Play();
        StartCoroutine(WaitForAnimationAndHide());
    }

    /// <summary>
    /// Polls once per frame. The coroutine runs on this component, so its GameObject must be active
    /// when ShowReviveEffect is called.
    /// </summary>
    private IEnumerator WaitForAnimationAndHide()
    {
        while (ReviveAnimation.isPlaying)
        {
            yield return null;
        }
        Hide();
    }

    public void Hide()
    {
        ReviveEffect.SetActive(false);
    }
}
