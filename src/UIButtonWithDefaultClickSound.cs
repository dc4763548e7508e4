using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The click sound plays after the base handler, only for a left click on an interactable button,
/// the clicks the base handler acts on. If the base handler throws, no sound plays.
/// </summary>
public class UIButtonWithDefaultClickSound : Button
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (interactable && eventData.button == PointerEventData.InputButton.Left)
        {
            GameInstance.Instance.SoundControl.ClickSoundControl.PlayOneShot();
        }
    }
}
