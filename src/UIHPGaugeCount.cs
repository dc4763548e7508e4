/*
 * Shows a block's HP as a number on the UI and keeps that number positioned above the block on
 * screen.
 */
using UnityEngine;

public class UIHPGaugeCount : MonoBehaviour
{
    private const float hpGaugeYOffset = 50f;

    public UITextNumber CountUI;
    public RectTransform GaugeTransform;

    public void SetHP(int hp)
    {
        CountUI.Set(hp);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void UpdatePosition(Vector3 blockPos)
    {
        var blockScreenPos = Camera.main.WorldToScreenPoint(blockPos);
        var uiPos = Vector3.zero;
        // Screen pixels are scaled to canvas units and shifted by half the canvas size, so (0,0)
        // is the canvas center. With scale 1 and a 1080×1920 canvas, screen point (540, 960) maps
        // to (0, 0); then 50 is added to y.
        uiPos.x = blockScreenPos.x * UIResizeHelper.UIScaleX - GameInstance.Instance.Canvas.sizeDelta.x * 0.5f;
        uiPos.y = blockScreenPos.y * UIResizeHelper.UIScaleY - GameInstance.Instance.Canvas.sizeDelta.y * 0.5f;
        uiPos.y += hpGaugeYOffset;
        GaugeTransform.localPosition = uiPos;
    }
}
