using UnityEngine;

public static class InputTouchProcedure
{
    /// <summary>
    /// True when the first touch began this frame.
    /// </summary>
    public static bool HasTouch()
    {
        return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
    }
}
