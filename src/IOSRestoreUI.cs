/*
 * Panel offering to restore earlier purchases. The restore button asks IAPControl to restore and
 * then closes the panel; the close button only hides it.
 */
using UnityEngine;

public class IOSRestoreUI : MonoBehaviour
{
    public GameObject Contents;

    public void OnClickedRestoreButton()
    {
        GameInstance.Instance.IAPControl.RestorePurchases();
        Hide();
    }

    public void OnClickedCloseButton()
    {
        Hide();
    }

    public void Show()
    {
        Contents.SetActive(true);
    }

    private void Hide()
    {
        Contents.SetActive(false);
    }
}
