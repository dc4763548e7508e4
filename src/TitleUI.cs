using UnityEngine;

/// <summary>
/// Title screen with the hero carousel, the coin balance and the best score.
/// </summary>
public class TitleUI : MonoBehaviour
{
    public GameObject UIPanel;
    public HeroSelection HeroSelection;
    public UITextNumber Coin;
    public UITextNumber BestScore;

    public void Show()
    {
        UIPanel.SetActive(true);
        HeroSelection.gameObject.SetActive(true);
        HeroSelection.Init();

        SetBestScore();
    }

    public void Hide()
    {
        UIPanel.SetActive(false);
        HeroSelection.gameObject.SetActive(false);
    }

    public void SetCoin(int coin)
    {
        Coin.Set(coin);
    }

    public void SetBestScore()
    {
        BestScore.Set(GameInstance.Instance.SaveData.Data.HighScore);
    }

    public void OnClickedStartButton()
    {
        GameInstance.Instance.StartShop.Show();
    }

    /// <summary>
    /// Ignored while the carousel is still turning. A hero that is not owned only shakes the
    /// carousel.
    /// </summary>
    public void OnClickedNextHeroButton()
    {
        if (!HeroSelection.CheckLastTweenDone())
        {
            return;
        }

        if (GameInstance.Instance.HeroControl.SelectNextHero())
        {
            HeroSelection.TurnRight();
        }
        else
        {
            HeroSelection.TurnRightFail();
        }
    }

    public void OnClickedBeforeHeroButton()
    {
        if (!HeroSelection.CheckLastTweenDone())
        {
            return;
        }

        if (GameInstance.Instance.HeroControl.SelectBeforeHero())
        {
            HeroSelection.TurnLeft();
        }
        else
        {
            HeroSelection.TurnLeftFail();
        }
    }
}
