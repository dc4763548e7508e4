using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Button that calls pressAction every frame while held, and releaseAction once when released.
/// </summary>
public class UIPressButton : Button
{
    private Action pressAction;
    private Action releaseAction;

    private bool pressed = false;

    public void SetPressAction(Action action)
    {
        pressAction = action;
    }

    public void SetReleaseAction(Action action)
    {
        releaseAction = action;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        pressed = true;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        ReleaseByForce();
    }

    /// <summary>
    /// Public so callers can end a hold without a pointer-up. The release action fires even if the
    /// button was not pressed.
    /// </summary>
    public void ReleaseByForce()
    {
        pressed = false;
        if (releaseAction != null)
        {
            releaseAction();
        }
    }

    /// <summary>
    /// Runs once per rendered frame, so a held press repeats at the frame rate while the button is
    /// interactable.
    /// </summary>
    private void Update()
    {
        if (pressed && interactable && pressAction != null)
        {
            pressAction();
        }
    }
}
