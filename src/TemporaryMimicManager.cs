/*
 * Tracks temporary mimic blocks spawned during play. AddTemporaryMimic turns a world y position
 * into a row offset from the block group, rounded to the nearest integer, and creates the mimic in
 * column 3. DestroyTemporaryMimic only drops the block from the list.
 */
using System.Collections.Generic;

public class TemporaryMimicManager
{
    private List<Block> mimics = new List<Block>();

    public void DestoryAllTemporaryMimics()
    {
        // Iterates a snapshot, so the list may change while blocks are destroyed.
        foreach (Block mimic in mimics.ToArray())
        {
            mimic.DestroyBlock(true);
        }
    }

    public void AddTemporaryMimic(float yPos)
    {
        float posGroupY = GameInstance.Instance.BlockGroup.position.y;

        int row = UnityEngine.Mathf.RoundToInt(yPos - posGroupY);
        Block block = StageBlockGenerateProcedure.CreateBlock(BlockType.MimicTemp, row, 3, -1, false);

        mimics.Add(block);
    }

    public void DestroyTemporaryMimic(Block mimic)
    {
        mimics.Remove(mimic);
    }

    public void ReleaseResource(Block mimic)
    {
        GameInstance.Instance.ResourceControlManager.BlockResourceControl.RemoveBlock(mimic);
    }
}
