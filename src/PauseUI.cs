/*
 * Pause panel. While it is shown, escape acts like the play button, which asks UIControl to show
 * the playing UI. Going to the main menu saves the stage as a game-over stage and clears it before
 * showing the title UI.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour
{
    public GameObject UIPanel;

    public void Show()
    {
        GameInstance.Instance.EscapeKeyControl.RegisterCallback(OnClickedPlayButton);

        UIPanel.SetActive(true);
    }

    public void Hide()
    {
        GameInstance.Instance.EscapeKeyControl.DeregisterCallback(OnClickedPlayButton);

        UIPanel.SetActive(false);
    }

    public void OnClickedPlayButton()
    {
        GameInstance.Instance.UIControl.ShowPlayingUI();
    }

    public void OnClickedGoToMainButton()
    {
        StageSaveProcedure.SaveGameOverStage();
        GameInstance.Instance.StageManager.ClearStageByGameOver();

        GameInstance.Instance.UIControl.ShowTitleUI();
    }
}
