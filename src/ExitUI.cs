/*
 * Quit-confirmation dialog driven by the escape key. Init registers Show as an escape callback.
 * Show blocks ball input and hero-selection clicks, registers Hide so a second escape closes the
 * dialog, and reveals the panel. Hide reverses each step, and the Yes button quits the
 * application.
 */
using UnityEngine;

public class ExitUI : MonoBehaviour
{
    public GameObject Contents;

    public void Init()
    {
        GameInstance.Instance.EscapeKeyControl.RegisterCallback(Show);
    }

    private void Show()
    {
        GameInstance.Instance.BallsController.InputControl.DisabledByUI();

        GameInstance.Instance.EscapeKeyControl.RegisterCallback(Hide);
        GameInstance.Instance.UIControl.TitleUI.HeroSelection.DisableClickBoxes();

        Contents.SetActive(true);
    }

    public void Hide()
    {
        GameInstance.Instance.BallsController.InputControl.EnabledByUI();
        GameInstance.Instance.EscapeKeyControl.DeregisterCallback(Hide);
        GameInstance.Instance.UIControl.TitleUI.HeroSelection.EnableClickBoxes();

        Contents.SetActive(false);
    }

    public void OnYesButtonClicked()
    {
        Application.Quit();
    }

    public void OnNoButtonClicked()
    {
        Hide();
    }
}
