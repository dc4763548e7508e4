/*
 * Decides what a destroyed block yields. HsaReward marks treasure chests, both mimic types and
 * bosses as rewarding, GetItem rolls a random item for chests only, and GetAddCoin picks a coin
 * amount by block type and scales it by the gold buff. All tuning values are read from the shared
 * ControlConstants.
 */
using UnityEngine;

public static class BlockRewardProcedure
{
    public static bool HsaReward(Block block)
    {
        if (block.Type == BlockType.Treasurechest ||
            block.Type == BlockType.Mimic ||
            block.Type == BlockType.MimicTemp ||
            block.IsBoss == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static ItemType GetItem(BlockType type)
    {
        ItemType itemType = ItemType.Invalid;

        // One roll in [0, 1] is compared against the thresholds in order, so they act as
        // cumulative bounds. With thresholds 0.3, 0.6 and 0.9, a roll of 0.5 gives Fireball and
        // 0.95 leaves Invalid. Non-chest types return Invalid.
        if (type == BlockType.Treasurechest)
        {
            var prob = UnityEngine.Random.Range(0f, 1f);
            if (prob < GameInstance.Instance.ControlConstants.ShurikenProb)
            {
                itemType = ItemType.Shuriken;
            }
            else if (prob < GameInstance.Instance.ControlConstants.FireballProb)
            {
                itemType = ItemType.Fireball;
            }
            else if (prob < GameInstance.Instance.ControlConstants.BounceBallProb)
            {
                itemType = ItemType.BounceBall;
            }
        }

        return itemType;
    }

    public static int GetAddCoin(Block block)
    {
        var coin = 0;
        switch (block.Type)
        {
            case BlockType.Treasurechest:
                coin = GameInstance.Instance.ControlConstants.CoinByTreasureBox;
                break;
            case BlockType.Mimic:
                coin = GameInstance.Instance.ControlConstants.CoinByMimic;
                break;
            case BlockType.MimicTemp:
                coin = GameInstance.Instance.ControlConstants.CoinByMimicTemp;
                break;
            default:
                break;
        }
        // The boss amount replaces whatever the block type gave.
        if (block.IsBoss == true)
        {
            coin = GameInstance.Instance.ControlConstants.CoinByBoss;
        }

        var buffedGold = BuffProcedure.GoldByBuff(coin);
        // The cast truncates, so 15 coins times a 1.5 multiplier gives 22.
        return (int)buffedGold;
    }
}
