using UnityEngine;

/// <summary>
/// A number shown in a TextMesh in the world, such as on a shuriken clone.
/// </summary>
public class UITextDigit : MonoBehaviour
{
    public TextMesh TextMesh;

    public void Set(int number)
    {
        TextMesh.text = number.ToString();
    }
}
