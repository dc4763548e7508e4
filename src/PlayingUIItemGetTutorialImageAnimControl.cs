/*
 * One item's guide animation: Show activates the object and stops and replays its animator, and
 * Hide deactivates it.
 */
using UnityEngine;

public class PlayingUIItemGetTutorialImageAnimControl : MonoBehaviour
{
    public Animator Animator;

    public void Show()
    {
        base.gameObject.SetActive(true);

        Animator.Stop();
        Animator.Play(0);
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
    }
}
