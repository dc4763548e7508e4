/*
 * Decides on each game over whether to show an interstitial ad. It reports back through a callback
 * with true when an ad was closed and false when no ad was shown.
 */
using UnityEngine;
using System;

public class GameOverFullscreen {
    private const int PlayCountBetweenAd = 3;
    private const int MinimumMinutedForNextAd = 2;

    private AdmobInterstital admob;

    private Action<bool> OnAdClosedCallback;
    int gameOverCount;
    public GameOverFullscreen() {
        admob = new AdmobInterstital(OnAdClosed);
    }

    public void SetClosedEventCallback(Action<bool> callback) {
        OnAdClosedCallback = callback;
    }

    public void Load() {
        admob.Load();
    }

    public void Show(int stageIndex) {
        gameOverCount++;
        if (CheckShowStatus(stageIndex)) {
            admob.Show();
        } else {
            if (OnAdClosedCallback != null) {
                OnAdClosedCallback(false);
            }
        }
    }

    public void Hide() {
        admob.Hide();
    }

    private void OnAdClosed(object sender, EventArgs args) {
        if (OnAdClosedCallback != null) {
            OnAdClosedCallback(true);
        }
    }

    private bool CheckShowStatus(int stageIndex) {
        if (GameInstance.Instance.SaveData.Data.AdRemoved) {
            return false;
        }

        // Below the stage threshold an ad shows only on every Nth game over; with a limit of 3 it
        // shows on counts 3, 6 and 9. From the threshold stage on, every game over qualifies.
        if (stageIndex < GameInstance.Instance.ControlConstants.StageIndexLimitToShowAd && gameOverCount % GameInstance.Instance.ControlConstants.GameOverCountLimitToShowAd != 0) {
            return false;
        }

        return true;
    }
}
