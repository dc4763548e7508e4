/*
 * Opens the hero shop and plays the click sound when a touch or mouse click this frame lands on
 * this component's collider, as long as the box is enabled.
 */
using UnityEngine;

public class HeroSelectionClickBox : MonoBehaviour
{
    public Collider Collider;

    /// <summary>
    /// Set by HasTouch each frame and read by IsMyColliderClicked, which depends on HasTouch having
    /// run first.
    /// </summary>
    private bool isTouched;
    private bool isClicked;
    private bool active;

    public void Enable()
    {
        Collider.enabled = true;
        active = true;
    }

    public void Disable()
    {
        Collider.enabled = false;
        active = false;
    }

    void Update()
    {
        // The && order matters: HasTouch fills isTouched and isClicked before IsMyColliderClicked
        // builds its ray from them.
        if (active && HasTouch() && IsMyColliderClicked())
        {
            GameInstance.Instance.Shop.OpenShop(ShopType.Hero, null);
            GameInstance.Instance.SoundControl.ClickSoundControl.PlayOneShot();
        }
    }

    private bool HasTouch()
    {
        isTouched = InputTouchProcedure.HasTouch();
        isClicked = InputClickProcedure.HasClick();

        if (isTouched || isClicked)
        {
            return true;
        }

        return false;
    }

    private bool IsMyColliderClicked()
    {
        var ray = new Ray();

        // Touch wins over mouse when both report input, and only the first touch is used.
        if (isTouched)
        {
            var t = Input.GetTouch(0);
            var screenPos = t.position;
            var pos = new Vector3(screenPos.x, screenPos.y);
            ray = Camera.main.ScreenPointToRay(pos);
        }
        else if (isClicked)
        {
            var pos = Input.mousePosition;
            var vec = new Vector3(pos.x, pos.y, 0);
            ray = Camera.main.ScreenPointToRay(vec);
        }

        // RaycastAll collects every hit along the ray, so other colliders in front do not block
        // the click; a disabled Collider is not hit.
        var shootHitInfos = Physics.RaycastAll(ray, Mathf.Infinity);
        for (int i = 0; i < shootHitInfos.Length; i++)
        {
            var shootHitInfo = shootHitInfos[i];
            if (shootHitInfo.collider == Collider)
            {
                return true;
            }
        }

        return false;
    }
}
