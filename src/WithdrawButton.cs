using UnityEngine;

/// <summary>
/// Shown while balls are in flight; a click calls every ball home.
/// </summary>
public class WithdrawButton : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnClicked()
    {
        GameInstance.Instance.BallsController.WithdrawBalls();
    }
}
