/*
 * Doubles Time.timeScale while the button is held and sets it back to 1 on release. The scale is
 * global, so all scaled time speeds up.
 */
using UnityEngine;

public class SpeedUpButton : MonoBehaviour
{
    public UIPressButton Button;

    void Awake()
    {
        Button.SetPressAction(OnButtonPressed);
        Button.SetReleaseAction(OnButtonReleased);
    }

    private void OnButtonPressed()
    {
        Time.timeScale = 2f;
    }

    private void OnButtonReleased()
    {
        Time.timeScale = 1f;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Button.ReleaseByForce();
    }
}
