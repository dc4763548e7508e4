using System;
using UnityEngine;

/// <summary>
/// Shows one screen at a time: every Show hides all screens first.
/// </summary>
public class UIControl : MonoBehaviour
{
    public TitleUI TitleUI;
    public PlayingUI PlayingUI;
    public PauseUI PauseUI;
    public GameOverUI GameOverUI;

    public void ShowTitleUI()
    {
        HideAll();
        TitleUI.Show();
    }

    public void ShowPlayingUI()
    {
        HideAll();
        PlayingUI.Show();
    }

    public void ShowPauseUI()
    {
        HideAll();
        PauseUI.Show();
    }

    /// <summary>
    /// The callback runs when the player gives up on the game over screen.
    /// </summary>
    public void ShowGameOverUI(Action callback)
    {
        HideAll();
        GameOverUI.Show(callback);
    }

    public void HideAll()
    {
        TitleUI.Hide();
        PlayingUI.Hide();
        PauseUI.Hide();
        GameOverUI.Hide();
    }
}
