/*
 * Turns an all-clear into treasure boxes. ReadyForEvent plays the sound, shows the UI and arms a
 * flag. The next DropEventRewards call, made after a new row is appended, drops one box per
 * in-play row and disarms the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageAllClearEventControl
{
    private bool hasEvent;
    public StageAllClearEventControl()
    {
    }

    public void ReadyForEvent()
    {
        hasEvent = true;
        GameInstance.Instance.SoundControl.EffectSoundControl.PlayAllClearSound();
        GameInstance.Instance.GameEventUIControl.ShowAllClearedUI();
    }

    public void DropEventRewards(List<List<StageRowItem>> rowList)
    {
        if (!hasEvent)
            return;
        hasEvent = false;
        
        // Count - 2 skips the newly appended last row; with 10 rows and MaxRowsInStage 7, rows 3
        // to 8 each get a box.
        var lastRowIndex = rowList.Count - 2;
        var eventRowIndex = rowList.Count - GameInstance.Instance.ControlConstants.MaxRowsInStage;
        if (eventRowIndex < 0)
            eventRowIndex = 0;
        for (var i = eventRowIndex; i <= lastRowIndex; ++i)
        {
            var col = Random.Range(0, GameInstance.Instance.ControlConstants.BlockRowSize);
            var row = rowList[i];
            var tc = row[col];
            // A cell with a ball item shifts the box to the next cell on the right that has none,
            // wrapping around. If every cell has a ball item, that row gets no box.
            if (tc.HasBallItem)
            {
                var colIndex = col;
                for (int j = 0; j < GameInstance.Instance.ControlConstants.BlockRowSize; ++j)
                {
                    ++colIndex;
                    if (colIndex >= GameInstance.Instance.ControlConstants.BlockRowSize)
                        colIndex = 0;

                    tc = row[colIndex];
                    if (!tc.HasBallItem)
                    {
                        GameInstance.Instance.TreasureBoxManager.AddTreasureBox(i, colIndex);
                        break;
                    }
                }
            }
            else
            {
                GameInstance.Instance.TreasureBoxManager.AddTreasureBox(i, col);
            }
        }
    }
}
