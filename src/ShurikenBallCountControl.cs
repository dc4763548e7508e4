using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the shots left on every shuriken clone's digit.
/// </summary>
public class ShurikenBallCountControl : MonoBehaviour
{
    private List<UITextDigit> digits = new List<UITextDigit>();

    public void AddDigitComponent(UITextDigit digit)
    {
        digits.Add(digit);
    }

    public void Set(int count)
    {
        for (int i = 0; i < digits.Count; i++)
        {
            digits[i].Set(count);
        }
    }
}
