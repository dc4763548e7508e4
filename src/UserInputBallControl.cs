using UnityEngine;

/// <summary>
/// Aims while the mouse button (or a touch) is held above the launch line and fires on release.
/// Firing disables input until the next Enable; an open UI holds the aim through DisabledByUI.
/// </summary>
public class UserInputBallControl : MonoBehaviour
{
    private bool isEnabled;
    /// <summary>
    /// Number of UIs holding the aim; input works only at 0.
    /// </summary>
    private int disabledByUICount;
    private bool hasAimPoint;
    private Vector3 aimPoint;

    public void Enable()
    {
        isEnabled = true;
    }

    /// <summary>
    /// Each call needs one EnabledByUI. Any aim in progress is cleared.
    /// </summary>
    public void DisabledByUI()
    {
        disabledByUICount++;
        ClearAim();
    }

    public void EnabledByUI()
    {
        if (disabledByUICount > 0)
        {
            disabledByUICount--;
        }
    }

    /// <summary>
    /// Aims only while the playing screen shows, not under the pause, game over or title screens.
    /// </summary>
    void Update()
    {
        if (!isEnabled || disabledByUICount > 0 || !GameInstance.Instance.UIControl.PlayingUI.UIPanel.activeInHierarchy)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            point.z = 0f;

            // Only a point above the launch line aims; dragging below it cancels the aim.
            if (point.y > GameInstance.Instance.BallsController.GetBaseBallPos().y)
            {
                GameInstance.Instance.BallsController.SetGuideBalls(point);
                aimPoint = point;
                hasAimPoint = true;
            }
            else
            {
                ClearAim();
            }
        }

        if (Input.GetMouseButtonUp(0) && hasAimPoint)
        {
            Fire(aimPoint);
        }
    }

    /// <summary>
    /// An item other than the plain ball is used up by the shot.
    /// </summary>
    private void Fire(Vector3 point)
    {
        isEnabled = false;
        hasAimPoint = false;
        GameInstance.Instance.Inventory.Disable();
        GameInstance.Instance.BallsController.ClearGuideBalls();

        if (GameInstance.Instance.SelectedItemControl.SelectedItemType != ItemType.Ball)
        {
            GameInstance.Instance.Inventory.UseItem();
        }

        GameInstance.Instance.BallsController.BeginFireBallAnimation(point);
    }

    /// <summary>
    /// Only touches the guide when an aim is in progress, so it also works before any ball set
    /// is selected.
    /// </summary>
    private void ClearAim()
    {
        if (hasAimPoint)
        {
            hasAimPoint = false;
            GameInstance.Instance.BallsController.ClearGuideBalls();
        }
    }
}
