/*
 * Entry point over a single Stage, and Init must run first to create it. LoadNewStage restores
 * buffs, balls, hero position and selected item from save data before initialising the stage. The
 * other methods forward to the stage or clear the global item managers.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageManager
{
    private Stage stage;

    public StageManager()
    {
    }

    public void Init()
    {
        stage = new Stage();
    }

    public void LoadNewStage(List<SaveBlockItem> savedBlocks)
    {
        GameInstance.Instance.BuffControl.Load();
        GameInstance.Instance.PauseUIBuffControl.SetBuffs(GameInstance.Instance.SaveData.Data.StartShopItems);
        GameInstance.Instance.BallsController.Init();
        GameInstance.Instance.HeroControl.SelectedHero.Init(GameInstance.Instance.SaveData.Data.LastBallPositionX);
        GameInstance.Instance.SelectedItemControl.SelectItemType(GameInstance.Instance.SaveData.Data.SelectedItemType);
        stage.Init(savedBlocks);
    }

    public void NextStage()
    {
        stage.LoadNextStage();
    }
    
    /// <summary>
    /// Clears blocks without rewards, detaches the stage from the drop animation event, resets the
    /// balls and reselects the ball item.
    /// </summary>
    public void ClearStageByGameOver()
    {
        ClearStage();
        stage?.UnloadStage();
        GameInstance.Instance.BallsController.ResetBalls();
        GameInstance.Instance.SelectedItemControl.SelectItemType(ItemType.Ball);
    }

    public void ClearStage()
    {
        // The stage may be null before Init. The temporary mimics, treasure boxes and ball items
        // are cleared in either case.
        if (stage != null)
        {
            stage.DestroyAllBlocks(false);
        }
        GameInstance.Instance.TemporaryMimicManager.DestoryAllTemporaryMimics();
        GameInstance.Instance.TreasureBoxManager.DestoryAllTreasureBoxes();
        GameInstance.Instance.BallItemManager.DestroyAllBallItems();
    }

    public void DestroyBlock(int colIndex, int rowIndex, bool checkAllClear)
    {
        stage.DestroyBlock(colIndex, rowIndex, checkAllClear);
    }
    
    public void SetGameOverDoneCallback(System.Action callback)
    {
        stage.SetGameOverDoneCallback(callback);
    }

    public int GetCurrentStageIndex()
    {
        return stage.GetCurrentStageIndex();
    }
}
