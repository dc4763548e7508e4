/*
 * Decides when the game is over and runs the game-over sequence. IsGameOver looks at one row just
 * past the playable area. OnGameOver plays a sound, saves a reset game, clears the stage, and then
 * lets the hero's death animation lead into an interstitial ad. Closing the ad starts a delayed
 * coroutine that preloads the next ad, returns to the title UI, opens the ad shop if an ad was
 * shown, and finally invokes the callback stored through SetGameOverDoneCallback.
 */
using System;
using System.Collections.Generic;

public class GameOverControl
{
    public Action OnGameOverDoneCallback;
    public GameOverControl()
    {
    }

    public void SetGameOverDoneCallback(Action callback)
    {
        this.OnGameOverDoneCallback = callback;
    }

    /// <summary>
    /// A negative index means there are not yet enough rows for anything to cross the bottom.
    /// Otherwise, any cell with a non-empty type or an attached block ends the game.
    /// </summary>
    public bool IsGameOver(int bottomRowIndex, List<List<StageRowItem>> rowList)
    {
        if (bottomRowIndex < 0)
        {
            return false;
        }
        var row = rowList[bottomRowIndex];
        for (int i = 0; i < row.Count; ++i)
        {
            var item = row[i];
            if (item.Type != BlockType.Empty || item.Block != null)
            {
                return true;
            }
        }
        return false;
    }

    public void OnGameOver(int stageIndex)
    {
        GameInstance.Instance.SoundControl.EffectSoundControl.PlayDeadSound();
        StageSaveProcedure.SaveGameOverStage();
        GameInstance.Instance.StageManager.ClearStageByGameOver();
        // The ad is deferred until the hero's death callback, so it only appears after that
        // sequence has finished.
        GameInstance.Instance.HeroControl.SelectedHero.Die(() =>
        {
            ShowAd(stageIndex);
        });
    }

    private void OnAdFinished(bool hasAdShown)
    {
        // The coroutine runs on GameInstance because this class has no MonoBehaviour base to start
        // it on.
        GameInstance.Instance.StartCoroutine(DelayedRestart(hasAdShown));
    }

    private void ShowAd(int stageIndex)
    {
        UnityEngine.Resources.UnloadUnusedAssets();
        GameInstance.Instance.GameOverInterstitial.SetClosedEventCallback(OnAdFinished);
        GameInstance.Instance.GameOverInterstitial.Show(stageIndex);
        GameInstance.Instance.PlayingBannerTopControl.TryShow();
    }
    
    System.Collections.IEnumerator DelayedRestart(bool hasAdShown)
    {
        // The wait keeps the game-over screen up for the configured time before the title UI
        // replaces it.
        yield return new UnityEngine.WaitForSeconds(GameInstance.Instance.ControlConstants.GameOverShowTimeInSeconds);
        // Loading here prepares the interstitial for the next game over.
        GameInstance.Instance.GameOverInterstitial.Load();
        GameInstance.Instance.UIControl.ShowTitleUI();
        // Show Shop after ad
        if (hasAdShown)
        {
            GameInstance.Instance.Shop.OpenShop(ShopType.Ad, null);
        }

        if (OnGameOverDoneCallback != null)
        {
            OnGameOverDoneCallback();
        }
    }
}
