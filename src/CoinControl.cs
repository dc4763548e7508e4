/*
 * Tracks the player's coins and keeps, in tempCoin, the part earned but not yet written to save
 * data. Both coin displays are refreshed on every change, and the total is clamped at MaxCoin.
 */
using UnityEngine;

public class CoinControl : MonoBehaviour
{
    public int Coin { get; private set; }
    private int tempCoin;

    public void Init()
    {
        Coin = GameInstance.Instance.SaveData.Data.Coin;

        GameInstance.Instance.UIControl.PlayingUI.SetCoin(Coin);
        GameInstance.Instance.UIControl.TitleUI.SetCoin(Coin);

        tempCoin = 0;
    }

    public bool CanAdd(int value)
    {
        if (Coin + value > GameInstance.Instance.ControlConstants.MaxCoin)
        {
            return false;
        }
        return true;
    }

    public void AddCoin(int value)
    {
        // Only the permanent total is saved. With Coin at 120, 20 of it temporary, adding 5 saves
        // 105. After the temporary add, tempCoin is brought back to 20 because those 5 are already
        // saved.
        GameInstance.Instance.SaveData.SaveCoin(Coin - tempCoin + value);
        AddCoinTemporarily(value);
        tempCoin -= value;
    }

    public void AddCoinTemporarily(int value)
    {
        Coin += value;
        tempCoin += value;

        if (Coin > GameInstance.Instance.ControlConstants.MaxCoin)
        {
            // The overflow is taken out of the temporary share, so tempCoin never counts coins
            // that the clamp discarded.
            tempCoin -= (Coin - GameInstance.Instance.ControlConstants.MaxCoin);
            Coin = GameInstance.Instance.ControlConstants.MaxCoin;
        }

        GameInstance.Instance.UIControl.PlayingUI.SetCoin(Coin);
        GameInstance.Instance.UIControl.TitleUI.SetCoin(Coin);

        GameInstance.Instance.StartShop.OnGoldBought(value);
    }

    public bool HasCoin(int value)
    {
        if (Coin >= value)
        {
            return true;
        }
        return false;
    }

    public void UseCoin(int value)
    {
        Coin -= value;
        GameInstance.Instance.SaveData.SaveCoin(Coin);

        GameInstance.Instance.UIControl.PlayingUI.SetCoin(Coin);
        GameInstance.Instance.UIControl.TitleUI.SetCoin(Coin);
    }

    public void OnCoinSavedByNextStageLoded()
    {
        // After this reset, all coins currently held count as saved.
        tempCoin = 0;
    }
}
