/*
 * Turns stored buff values into gameplay answers, each read from GameInstance.BuffControl: the
 * chest chance, buffed gold, and the revive and mimic-mouth flags.
 */
using UnityEngine;

public static class BuffProcedure
{
    public static float TreasureChestChance()
    {
        var baseProb = GameInstance.Instance.ControlConstants.TreasureAddProb;
        var multiplied = GameInstance.Instance.BuffControl.GetValue(BuffType.TreasureChestChanceMultiplied);
        var added = GameInstance.Instance.BuffControl.GetValue(BuffType.TreasureChestChanceAdded);
        // The multiplier is applied before the addition: a base of 0.1, doubled, plus 0.1 added
        // gives 0.1 × 2 + 0.1 = 0.3.
        var prob = baseProb * multiplied + added;
        return prob;
    }

    public static float GoldByBuff(int baseGold)
    {
        var multiplied = GameInstance.Instance.BuffControl.GetValue(BuffType.GoldEarnedMultiplied);
        // The result stays a float; GetAddCoin truncates it to an int.
        var gold = baseGold * multiplied;
        return gold;
    }

    public static bool CanRevive()
    {
        var value = GameInstance.Instance.BuffControl.GetValue(BuffType.ReviveOnce);
        if (value > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void ReviveOnce()
    {
        // Using the revive resets the flag to its base value 0 and saves it, so CanRevive returns
        // false afterwards.
        GameInstance.Instance.BuffControl.ResetValue(BuffType.ReviveOnce);
    }

    public static bool ShutMimicsMouth()
    {
        var value = GameInstance.Instance.BuffControl.GetValue(BuffType.ShutMimicsMouth);
        if (value > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
