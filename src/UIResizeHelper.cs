using UnityEngine;

/// <summary>
/// Converts screen pixels to canvas units, for placing UI over world objects.
/// </summary>
public static class UIResizeHelper
{
    /// <summary>
    /// Canvas units per screen pixel across.
    /// </summary>
    public static float UIScaleX
    {
        get
        {
            return GameInstance.Instance.Canvas.sizeDelta.x / Screen.width;
        }
    }

    /// <summary>
    /// Canvas units per screen pixel down.
    /// </summary>
    public static float UIScaleY
    {
        get
        {
            return GameInstance.Instance.Canvas.sizeDelta.y / Screen.height;
        }
    }
}
