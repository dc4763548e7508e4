using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The click sound plays after the base handler. If the base handler throws, no sound plays.
/// </summary>
public class UIButtonWithDefaultClickSound : Button
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        GameInstance.Instance.SoundControl.ClickSoundControl.PlayOneShot();
    }
}
