/*
 * Shows a boss-cleared or all-cleared banner. The matching image is activated and the shared
 * Animation plays, while a coroutine polls isPlaying once per frame; when the animation ends it
 * deactivates both images. Calling Hide directly clears them at once.
 */
using System.Collections;
using UnityEngine;

public class GameEventUIControl : MonoBehaviour
{
    public GameObject BossClearImage, AllClearImage;
    public Animation Animation;

    public void ShowBossClearedUI()
    {
        BossClearImage.SetActive(true);
        ShowUI();
    }

    public void ShowAllClearedUI()
    {
        AllClearImage.SetActive(true);
        ShowUI();
    }

    private void ClearAllImage()
    {
        BossClearImage.SetActive(false);
        AllClearImage.SetActive(false);
    }

    private void ShowUI()
    {
        Animation.Play();
        StartCoroutine(WaitForAnimationAndHide());
    }

    private IEnumerator WaitForAnimationAndHide()
    {
        while (Animation.isPlaying)
        {
            yield return null;
        }

        Hide();
    }

    public void Hide()
    {
        ClearAllImage();
    }
}
