/*
 * Places a ball-count label next to a ball's on-screen position and hides it once the count
 * reaches zero or below.
 */
using UnityEngine;

public class BallCountUINumber : MonoBehaviour {
    private const float ballCountXOffset = 210;
    public UITextNumber CountUI;

    public RectTransform GaugeTransform;

    int count;

    public void SetCount(int count) {
        this.count = count;
        CountUI.Set(count);
        if (count <= 0) {
            Hide();
        }
    }

    public void Show(Vector3 ballPos) {
        if (count <= 0)
            return;

        gameObject.SetActive(true);

        UpdatePosition(ballPos);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    private void UpdatePosition(Vector3 ballPos) {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(ballPos);

        Vector3 pos = Vector3.zero;
        // Screen pixels are scaled to canvas units and shifted by half the canvas size, giving a
        // position relative to the canvas centre, which is then moved 210 units to the right.
        pos.x = screenPos.x * UIResizeHelper.UIScaleX - GameInstance.Instance.Canvas.sizeDelta.x * 0.5f;
        pos.y = screenPos.y * UIResizeHelper.UIScaleY - GameInstance.Instance.Canvas.sizeDelta.y * 0.5f;

        pos.x += ballCountXOffset;
        GaugeTransform.localPosition = pos;
    }
}
