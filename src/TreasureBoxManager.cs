/*
 * Keeps the list of treasure-chest blocks on the board. AddTreasureBox creates a chest at the
 * given row and column and records it, and DestroyTreasureBox only unlists it. HasTreasureBox
 * reports whether any listed chest occupies a cell. DestoryAllTreasureBoxes walks a snapshot of
 * the list, so the list can change during DestroyBlock without disturbing the loop.
 */
using System.Collections.Generic;
using System.Linq;

public class TreasureBoxManager
{
    private List<Block> treasureBoxes = new List<Block>();

    public void DestoryAllTreasureBoxes()
    {
        foreach (Block box in treasureBoxes.ToArray())
        {
            box.DestroyBlock(false);
        }
    }

    public void AddTreasureBox(int rowIndex, int columnIndex)
    {
        Block block = StageBlockGenerateProcedure.CreateBlock(BlockType.Treasurechest, rowIndex, columnIndex, -1, false);
        treasureBoxes.Add(block);
    }

    public void DestroyTreasureBox(Block box)
    {
        treasureBoxes.Remove(box);
    }

    public void ReleaseResource(Block box)
    {
        GameInstance.Instance.ResourceControlManager.BlockResourceControl.RemoveBlock(box);
    }

    public bool HasTreasureBox(int row, int col)
    {
        var box = treasureBoxes.FirstOrDefault(x => (x.RowIndex == row && x.ColumnIndex == col));
        if (box != null)
        {
            return true;
        }

        return false;
    }
}
