/*
 * In-game HUD showing the stage number, best record and coin count. Show re-reads the saved high
 * score each time it opens, while callers push in the stage and coin values.
 */
using UnityEngine;

public class PlayingUI : MonoBehaviour
{
    public GameObject UIPanel;
    public UITextNumber StageIndex;
    public UITextNumber BestStageRecord;
    public UITextNumber Coin;

    public void Show()
    {
        UIPanel.SetActive(true);

        SetBestScore();
    }

    public void Hide()
    {
        UIPanel.SetActive(false);
    }

    public void SetStageIndex(int index)
    {
        StageIndex.Set(index);
    }

    public void SetBestScore()
    {
        BestStageRecord.Set(GameInstance.Instance.SaveData.Data.HighScore);
    }

    public void SetCoin(int coin)
    {
        Coin.Set(coin);
    }
}
