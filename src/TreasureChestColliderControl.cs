/*
 * Trigger handler on a chest: any entering collider without a Ball component is ignored, and a
 * ball calls DestroyBlock(true) on the linked block.
 */
using UnityEngine;

public class TreasureChestColliderControl : MonoBehaviour
{
    // TreasureBox에 공이 부딪히면 TreasureBox를 파괴
    public Block TreasureBox;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        Ball ball = collider.gameObject.GetComponent<Ball>();
        if (ball != null)
        {
            TreasureBox.DestroyBlock(true);
        }
    }
}
