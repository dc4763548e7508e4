using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A number shown in a UI Text.
/// </summary>
public class UITextNumber : MonoBehaviour
{
    public Text Text;

    public void Set(int number)
    {
        Text.text = number.ToString();
    }
}
