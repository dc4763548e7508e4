/*
 * A block type counts as a boss when its enum name begins with "Boss".
 */
using UnityEngine;

public static class BlockTypeProcedure
{
    public static bool IsBossType(BlockType type)
    {
        return type.ToString().StartsWith("Boss");
    }
}
