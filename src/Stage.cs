/*
 * Holds the stage grid as a list of rows, with one row appended per turn. It coordinates the
 * helpers that generate rows, count live blocks and bosses, track the stage index, drop all-clear
 * rewards and decide game over. Init either rebuilds the grid from saved blocks or generates a
 * first row. In both cases the block-group animation's done event reaches OnBlockGroupDropDone,
 * which checks for game over and otherwise saves and hands control to the balls. Only the last
 * MaxRowsInStage rows are in play.
 */
using System;
using System.Collections.Generic;

public class Stage
{
    /// <summary>
    /// Row i holds the cells generated at turn i, so indices stay stable as rows are appended. Rows
    /// are only emptied by ClearRowList in Init.
    /// </summary>
    private List<List<StageRowItem>> rowList;

    private RandomStageGenerator stageGenerator = new RandomStageGenerator();
    private StageIndexControl stageIndexControl = new StageIndexControl();
    private GameOverControl gameOverControl = new GameOverControl();
    private StageBossClearControl bossClearControl = new StageBossClearControl();
    private StageLiveBlockCountControl liveBlocksCountControl = new StageLiveBlockCountControl();
    private StageAllClearEventControl allClearEventControl = new StageAllClearEventControl();

    public Stage()
    {
    }
    
    public void SetGameOverDoneCallback(Action callback)
    {
        gameOverControl.SetGameOverDoneCallback(callback);
    }

    public void Init(List<SaveBlockItem> savedblocks)
    {
        ClearRowList();
        stageIndexControl.Init();
        GameInstance.Instance.BlockGroupTweenControl.InitPosition();
        // UnloadStage removes this handler again. Without it, finishing a drop would never run the
        // game-over check or the save.
        GameInstance.Instance.BlockGroupTweenControl.OnAnimationDone += OnBlockGroupDropDone;
        GameInstance.Instance.StageBackgroundControl.SetBackground(stageIndexControl.StageIndex, false);
        liveBlocksCountControl.Clear();
        
        rowList = StageLoadProcedure.GenRow(savedblocks);
        if (rowList.Count > 0)
        {
            // rearrange position
            GameInstance.Instance.BlockGroupTweenControl.SetPositionByRowIndex(rowList.Count);
            // The group jumps straight to the position for the loaded row count. The done event is
            // raised by hand, so the usual game-over check and save run without a drop animation.
            GameInstance.Instance.BlockGroupTweenControl.CallAnimationDoneEvent();
            bossClearControl.TryAddBoss(rowList);
            // Counts are rebuilt from the loaded rows because Clear emptied the live list above.
            liveBlocksCountControl.AddBlocks(rowList);
        }
        else
        {
            AddBlocks();
        }
    }

    private void ClearRowList()
    {
        if (rowList != null)
        {
            for (int i = 0; i < rowList.Count; ++i)
            {
                var row = rowList[i];
                row.Clear();
            }
            rowList.Clear();
        }
    }

    public void LoadNextStage()
    {
        GameInstance.Instance.TemporaryMimicManager.DestoryAllTemporaryMimics();
        GameInstance.Instance.TreasureBoxManager.DestoryAllTreasureBoxes();
        // The threshold passed is the index of the first in-play row before the new row is added;
        // with 10 rows and MaxRowsInStage 7 it is 3.
        GameInstance.Instance.BallItemManager.CheckDestoryBallItems(rowList.Count - GameInstance.Instance.ControlConstants.MaxRowsInStage);
        stageIndexControl.TryIncreaseStageIndex();
        GameInstance.Instance.StageBackgroundControl.SetBackground(stageIndexControl.StageIndex, true);
        AddBlocks();
        GameInstance.Instance.SideWall.Clear();
    }

    private void AddBlocks()
    {
        // rowList.Count before Add is the new row's index, so generation, live counting and the
        // managers all tag the row with the same number. The Add must come after these calls and
        // before DropEventRewards, which expects the new row to be last.
        var list = stageGenerator.GenRow(stageIndexControl.StageIndex, stageIndexControl.BossStageSubIndex, rowList.Count);
        liveBlocksCountControl.AddBlocks(list, rowList.Count);
        bossClearControl.TryAddBoss(list);
        rowList.Add(list);
        allClearEventControl.DropEventRewards(rowList);

        GameInstance.Instance.BlockGroupTweenControl.BeginDrop();
    }

    public void DestroyBlock(int colIndex, int rowIndex, bool checkAllClear)
    {
        var row = rowList[rowIndex];
        var item = row[colIndex];
        bool hasBoss = false;
        if (item.Type != BlockType.Empty)
        {
            // The type is checked first because Empty cells carry no Block to read.
            hasBoss = item.Block.IsBoss;
            item.Type = BlockType.Empty;
            item.Block = null;
        }
        liveBlocksCountControl.ClearBlock(rowIndex, colIndex);

        if (hasBoss)
        {
            bossClearControl.KillBoss();
            // A boss stage ends when the last boss block dies. All-clear is only checked for
            // non-boss kills, and only when the caller asks.
            if (bossClearControl.IsStageClearedByBossKill())
            {
                OnBossCleared(checkAllClear);
            }
        }
        else if (checkAllClear)
        {
            if (liveBlocksCountControl.IsStageAllCleared())
            {
                allClearEventControl.ReadyForEvent();
            }
        }
    }

    public void DestroyAllBlocks(bool giveReward)
    {
        for (int i = 0; i < rowList.Count; ++i)
        {
            var row = rowList[i];
            for (int j = 0; j < row.Count; ++j)
            {
                var item = row[j];
                if (item.Block != null)
                {
                    item.Block.DestroyBlock(giveReward, false);
                }
            }
        }
    }

    public void OnBlockGroupDropDone()
    {
        // This is the row one past the in-play window: with MaxRowsInStage 7 and 9 rows, index 1
        // is checked. Any content there means blocks have crossed the bottom.
        var bottomRowIndex = rowList.Count - 1 - GameInstance.Instance.ControlConstants.MaxRowsInStage;
        if (gameOverControl.IsGameOver(bottomRowIndex, rowList))
        {
            // check resurrection buff
            if (BuffProcedure.CanRevive())
            {
                // A revive consumes the buff, clears every block and starts the next stage instead
                // of ending the game.
                BuffProcedure.ReviveOnce();
                GameInstance.Instance.PauseUIBuffControl.ClearBuff(StartShopItemType.ReviceOnce);
                GameInstance.Instance.SoundControl.EffectSoundControl.PlayReviveSound();
                GameInstance.Instance.GameEventEffectControl.ShowReviveEffect();
                GameInstance.Instance.StageManager.ClearStage();
                GameInstance.Instance.StageManager.NextStage();
            }
            else
            {
                GameInstance.Instance.UIControl.ShowGameOverUI(
                    ()=>
                    {
                        gameOverControl.OnGameOver(stageIndexControl.StageIndex);
                    }
                );
            }
        }
        else
        {
            // Saving happens only when the drop ended without game over, and before the balls get
            // their next turn.
            StageSaveProcedure.SaveStage(rowList, stageIndexControl.StageIndex, stageIndexControl.BossStageSubIndex);
            GameInstance.Instance.BallsController.OnNextStageReady();
        }
    }

    public int GetCurrentStageIndex()
    {
        return stageIndexControl.StageIndex;
    }
    
    private void OnBossCleared(bool clearedByHit)
    {
        stageIndexControl.BossCleared();
        // Blocks destroyed by a boss clear give rewards, unlike ClearStage, which passes false.
        DestroyAllBlocks(true);
        // clearedByHit carries the caller's checkAllClear value, so the sound, UI, rating prompt
        // and achievement check only run when that flag was set.
        if (clearedByHit)
        {
            GameInstance.Instance.SoundControl.EffectSoundControl.PlayBossClearSound();
            GameInstance.Instance.GameEventUIControl.ShowBossClearedUI();
            GameInstance.Instance.RatingPopUp.TryShow();
            GameInstance.Instance.SocialPlatform.AchievementControl.CheckBossKillAchievement(stageIndexControl.StageIndex);
        }
    }

    public void UnloadStage()
    {
        GameInstance.Instance.BlockGroupTweenControl.OnAnimationDone -= OnBlockGroupDropDone;
    }
}
