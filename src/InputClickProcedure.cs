using UnityEngine;

public static class InputClickProcedure
{
    /// <summary>
    /// True when the left mouse button went down this frame.
    /// </summary>
    public static bool HasClick()
    {
        return Input.GetMouseButtonDown(0);
    }
}
