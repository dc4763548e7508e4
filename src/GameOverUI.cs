/*
 * Continue-or-quit screen shown on game over. ContinueCostProcedure prices a continue by doubling
 * a base cost once for each continue already saved, capped at a maximum. Show stores a callback,
 * displays the price and starts a ten-second countdown. Tapping the panel cuts a second and
 * opening the shop pauses the count. Reaching zero, the No button or the main-menu button ends in
 * GameOver, which runs the callback and hides all UI. Paying for a continue spends coins, raises
 * the saved count and moves the stage on.
 */
using System;
using System.Collections;
using UnityEngine;

public static class ContinueCostProcedure
{
    public static int Cost()
    {
        int cost = GameInstance.Instance.ControlConstants.ContinueGameCost;

        int count = GameInstance.Instance.SaveData.Data.ContinueCount;
        // Doubling stops once the cap is reached, so a large ContinueCount cannot overflow int.
        for (int i = 0; i < count && cost < GameInstance.Instance.ControlConstants.ContinueGameCostMax; i++)
        {
            cost *= 2;
        }

        // Doubling can overshoot the cap, so the result is clamped. With a base of 100, a cap of
        // 500 and three continues, the loop gives 200, 400, 800, and 500 is returned.
        if (cost > GameInstance.Instance.ControlConstants.ContinueGameCostMax)
        {
            cost = GameInstance.Instance.ControlConstants.ContinueGameCostMax;
        }

        return cost;
    }
}

public class GameOverUI : MonoBehaviour
{
    private const float MaxWaitingTime = 10.0f;

    public GameObject UIPanel;
    public UITextNumber RemainCount;
    public UITextNumber Coin;

    private Coroutine timerCoroutine;
    private float remainTimeSecond;
    private Action gameOverCallback; // GameOver 때 호출

    public void Show(Action callback)
    {
        gameOverCallback = callback;

        int continueCost = ContinueCostProcedure.Cost();
        Coin.Set(continueCost);

        UIPanel.SetActive(true);
        StartCounter();
    }

    public void Hide()
    {
        UIPanel.SetActive(false);
    }

    public void OnClickedPlayButton()
    {
        GameInstance.Instance.UIControl.ShowPlayingUI();
    }

    public void OnClickedGoToMainButton()
    {
        GameOver();
    }

    public void OnClickedYes()
    {
        // 코인이 모자라면 상점을 연다.
        int continueCost = ContinueCostProcedure.Cost();
        // The price is recomputed here rather than taken from Show. After paying, the saved
        // continue count goes up, so the next game over shows a doubled price.
        if (GameInstance.Instance.CoinControl.HasCoin(continueCost))
        {
            GameInstance.Instance.CoinControl.UseCoin(continueCost);
            GameInstance.Instance.SaveData.AddContinueCount();

            GameInstance.Instance.SoundControl.EffectSoundControl.PlayReviveSound();
            GameInstance.Instance.StageManager.ClearStage();
            GameInstance.Instance.StageManager.NextStage();

            StopCounter();
            GameInstance.Instance.UIControl.ShowPlayingUI();
        }
        else
        {
            ShowShop();
        }
    }

    public void OnClickedNo()
    {
        GameOver();
    }

    /// <summary>
    /// Each tap takes one second off the countdown, floored at zero. The coroutine sees zero on its
    /// next frame and ends the game.
    /// </summary>
    public void OnClickedPanel()
    {
        remainTimeSecond--;
        if (remainTimeSecond < 0.0f)
        {
            remainTimeSecond = 0.0f;
        }
    }

    private void GameOver()
    {
        StopCounter();
        gameOverCallback();

        GameInstance.Instance.UIControl.HideAll();
    }

    private void StartCounter()
    {
        StopCounter();

        remainTimeSecond = MaxWaitingTime;
        ResumeTimer();
    }

    private void ResumeTimer()
    {
        timerCoroutine = StartCoroutine(SetRemainSeconds());
    }

    private void StopCounter()
    {
        if (timerCoroutine != null)
        {
            StopCoroutine(timerCoroutine);
        }
    }

    private IEnumerator SetRemainSeconds()
    {
        while (true)
        {
            remainTimeSecond -= Time.deltaTime;
            if (remainTimeSecond < 0.0f)
            {
                remainTimeSecond = 0.0f;
            }

            // The display truncates, so 9.7 seconds left shows 9 and the last fraction of a second
            // shows 0.
            RemainCount.Set((int)remainTimeSecond);

            if (remainTimeSecond <= 0.0f)
            {
                GameOver();
                yield break;
            }

            yield return null;
        }
    }

    public void ShowShop()
    {
        StopCounter();
        // The shop gets ResumeTimer as its callback. The countdown then continues from the
        // remaining time, since only StartCounter resets it to ten seconds.
        GameInstance.Instance.Shop.OpenShop(ShopType.Coin, ResumeTimer);
    }
}
