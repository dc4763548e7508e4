using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tuning values read through GameInstance.Instance.ControlConstants.
/// </summary>
public class GameInstanceControlConstants
{
    // Stage layout
    /// <summary>
    /// Cells in one row of blocks.
    /// </summary>
    public int BlockRowSize = 7;
    /// <summary>
    /// Rows on screen; the row past it decides game over.
    /// </summary>
    public int MaxRowsInStage = 7;
    /// <summary>
    /// Stages in one theme before the next theme starts.
    /// </summary>
    public int StageCountsInOneStageType = 40;
    /// <summary>
    /// Stage number of the last boss; boss stage lookups wrap at it.
    /// </summary>
    public int FinalBossStageIndex = 200;
    /// <summary>
    /// World x of the stage centre, where a mimic target ball leaves its temporary mimic.
    /// </summary>
    public float CenterXPosOfStage = 0f;

    // Sound
    /// <summary>
    /// Shortest time in seconds between two block hit sounds.
    /// </summary>
    public float BlockHitSoundMinPeriod = 0.05f;

    // Treasure chest item drops, cumulative thresholds: each must be above the one before
    public float ShurikenProb = 0.15f;
    public float FireballProb = 0.3f;
    public float BounceBallProb = 0.45f;

    // Coins
    public int CoinByTreasureBox = 10;
    public int CoinByMimic = 20;
    public int CoinByMimicTemp = 5;
    /// <summary>
    /// Given for a boss, whatever its type would give.
    /// </summary>
    public int CoinByBoss = 100;
    /// <summary>
    /// First continue cost; each paid continue doubles it up to ContinueGameCostMax.
    /// </summary>
    public int ContinueGameCost = 100;
    public int ContinueGameCostMax = 800;
    /// <summary>
    /// Largest coin balance; a gain past it is refused or clamped.
    /// </summary>
    public int MaxCoin = 99999;

    // Ads
    /// <summary>
    /// Below this stage an ad shows only on every GameOverCountLimitToShowAd-th game over.
    /// </summary>
    public int StageIndexLimitToShowAd = 10;
    public int GameOverCountLimitToShowAd = 3;
    /// <summary>
    /// Seconds the game over stays before the title screen.
    /// </summary>
    public float GameOverShowTimeInSeconds = 2f;

    // Balls and models
    /// <summary>
    /// Seconds a ball takes to tween back to its home position.
    /// </summary>
    public float BallMoveToHomeDuration = 0.3f;
    /// <summary>
    /// Local z offsets of ball items and treasure chests in the block group.
    /// </summary>
    public float BallItemModelZ = 0f;
    public float TreasureBoxModelZ = -0.5f;
    /// <summary>
    /// Off-camera position where hidden ball sets are parked.
    /// </summary>
    public Vector3 CameraInvisiblePosition = new Vector3(100f, 100f, 0f);
    /// <summary>
    /// Most shuriken clone balls in one lane.
    /// </summary>
    public int MaxShurikenBallToFillScreen = 20;
    /// <summary>
    /// Bounces a bounce ball has; a normal ball has one.
    /// </summary>
    public int BounceBallBounceLimit = 3;

    // Stage generation
    /// <summary>
    /// Chance of a mimic in a cell of a stage that can hold one.
    /// </summary>
    public float MimicAddProb = 0.3f;
    /// <summary>
    /// Base chance of a treasure chest in a new row, before buffs.
    /// </summary>
    public float TreasureAddProb = 0.1f;

    /// <summary>
    /// Coin cost of every start shop item.
    /// </summary>
    public Dictionary<StartShopItemType, int> StartItemCosts = new Dictionary<StartShopItemType, int>
    {
        { StartShopItemType.TreasureChest10, 100 },
        { StartShopItemType.TreasureChest20, 200 },
        { StartShopItemType.GoldX2, 300 },
        { StartShopItemType.BounceBall10, 150 },
        { StartShopItemType.LaserBall10, 150 },
        { StartShopItemType.MultiBall10, 150 },
        { StartShopItemType.ReviceOnce, 500 },
        { StartShopItemType.ShutMimicMouth, 200 }
    };
}
