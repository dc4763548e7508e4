/*
 * Shows or hides the speed-up and withdraw buttons together.
 */
using UnityEngine;

public class FiredBallSpeedAndWitdrawControl : MonoBehaviour
{
    public SpeedUpButton SpeedUpButton;
    public WithdrawButton WithdrawButton;

    public void Show()
    {
        SpeedUpButton.Show();
        WithdrawButton.Show();
    }

    public void Hide()
    {
        SpeedUpButton.Hide();
        WithdrawButton.Hide();
    }
}
