/*
 * Picks how many blocks a stage spawns. GetBlockCount sends players whose saved high score is
 * under 40 to a beginner ramp. Everyone else gets a stage type from StageTypeProcedure and a
 * per-type table that picks a difficulty policy for each ten-stage band, with a gentler column for
 * stages below 200. Each policy then chooses a selection type from the stage's last digit, and
 * GetRandomBlockCount turns that type into a number. The two hardest types give a fixed number and
 * the others draw from UnityEngine.Random, so the same stage can yield different counts on
 * repeated calls.
 */
using UnityEngine;

public static class BlockCountSelectionProcedure
{
    /// <summary>
    /// Random.Range with ints excludes its upper bound, so Hard yields 4 to 6, Normal 3 to 5 and
    /// Easy 1 to 3. Full is always 7, VeryHard always 6, and any other type falls through to 1.
    /// </summary>
    public static int GetRandomBlockCount(BlockCountSeletionType type)
    {
        if (type == BlockCountSeletionType.Full)
        {
            return 7;
        }

        if (type == BlockCountSeletionType.VeryHard)
        {
            return 6;
        }

        if (type == BlockCountSeletionType.Hard)
        {
            return Random.Range(4, 7);
        }

        if (type == BlockCountSeletionType.Normal)
        {
            return Random.Range(3, 6);
        }

        if (type == BlockCountSeletionType.Easy)
        {
            return Random.Range(1, 4);
        }

        return 1;
    }

    /// <summary>
    /// StageTypeProcedure.GetBlockCount calls this. Each call reads the saved high score and the
    /// stage type from GameInstance, so GameInstance must be set up first.
    /// </summary>
    public static int GetBlockCount(int stageIndex)
    {
        // 최고 기록이 40 미만인 초보자는 쉽게 깰 수 있는 스테이지 구성을 보여준다.
        if (GameInstance.Instance.SaveData.Data.HighScore < 40)
        {
            return GetStageBlocksForNewbie(stageIndex);
        }

        StageType type = StageTypeProcedure.GetStageType(stageIndex);
        // Stages 0 to 199 use the gentler column of each per-type table; from 200 on the harder
        // column applies.
        bool needToBeEasy = stageIndex < 200;

        // The five cases match the types StageTypeProcedure returns; default sends anything else
        // to the normal policy.
        switch (type)
        {
            default:
                return GetNormalStageBlocks(stageIndex);
            case StageType.Forest:
                return GetForestStageBlocks(stageIndex, needToBeEasy);
            case StageType.DarkForest:
                return GetDarkForestStageBlocks(stageIndex, needToBeEasy);
            case StageType.Sea:
                return GetSeaStageBlocks(stageIndex, needToBeEasy);
            case StageType.Desert:
                return GetDesertStageBlocks(stageIndex, needToBeEasy);
            case StageType.Volcano:
                return GetVolcanoStageBlocks(stageIndex, needToBeEasy);
        }
    }

    /// <summary>
    /// Beginner ramp, whatever the stage type: stages 0 to 19 use the very easy policy, 20 to 39
    /// the easy one, and 40 onward the normal one.
    /// </summary>
    private static int GetStageBlocksForNewbie(int stageIndex)
    {
        if (stageIndex < 20)
        {
            return GetVeryEasyStageBlocks(stageIndex);
        }
        else if (stageIndex < 40)
        {
            return GetEasyStageBlocks(stageIndex);
        }
        else // 40층 이상
        {
            return GetNormalStageBlocks(stageIndex);
        }
    }

    /// <summary>
    /// Forest table, indexed by position within the current stage type, with one policy per block
    /// of ten positions. With needToBeEasy, positions 0 to 19 and 30 to 39 are easy and 20 to 29
    /// normal. Positions of 40 and above, reached only if a type spans more than 40 stages, fall
    /// back to normal.
    /// </summary>
    private static int GetForestStageBlocks(int stageIndex, bool needToBeEasy)
    {
        // The band here and the digit inside the chosen policy both come from stageIndex. With a
        // per-type count of 40, stage 125 is position 5 here and digit 5 in the policy.
        int relativeIndex = stageIndex % GameInstance.Instance.ControlConstants.StageCountsInOneStageType;

        if (needToBeEasy)
        {
            if (relativeIndex < 10) return GetEasyStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetEasyStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetEasyStageBlocks(stageIndex);
        }
        else
        {
            if (relativeIndex < 10) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetEasyStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetHardStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetEasyStageBlocks(stageIndex);
        }

        return GetNormalStageBlocks(stageIndex);
    }

    /// <summary>
    /// Dark forest table: the gentle column alternates normal and easy bands, and the harder column
    /// runs normal, hard, easy, normal.
    /// </summary>
    private static int GetDarkForestStageBlocks(int stageIndex, bool needToBeEasy)
    {
        int relativeIndex = stageIndex % GameInstance.Instance.ControlConstants.StageCountsInOneStageType;

        if (needToBeEasy)
        {
            if (relativeIndex < 10) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetEasyStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetEasyStageBlocks(stageIndex);
        }
        else
        {
            if (relativeIndex < 10) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetHardStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetEasyStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetNormalStageBlocks(stageIndex);
        }

        return GetNormalStageBlocks(stageIndex);
    }

    /// <summary>
    /// Sea table: the gentle column is normal except for an easy third band, and the harder column
    /// adds only a hard second band.
    /// </summary>
    private static int GetSeaStageBlocks(int stageIndex, bool needToBeEasy)
    {
        int relativeIndex = stageIndex % GameInstance.Instance.ControlConstants.StageCountsInOneStageType;

        if (needToBeEasy)
        {
            if (relativeIndex < 10) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetEasyStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetNormalStageBlocks(stageIndex);
        }
        else
        {
            if (relativeIndex < 10) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetHardStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetNormalStageBlocks(stageIndex);
        }

        return GetNormalStageBlocks(stageIndex);
    }

    /// <summary>
    /// Desert table: even the gentle column has a hard second band, and the harder column makes
    /// both the second and fourth bands hard.
    /// </summary>
    private static int GetDesertStageBlocks(int stageIndex, bool needToBeEasy)
    {
        int relativeIndex = stageIndex % GameInstance.Instance.ControlConstants.StageCountsInOneStageType;

        if (needToBeEasy)
        {
            if (relativeIndex < 10) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetHardStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetEasyStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetNormalStageBlocks(stageIndex);
        }
        else
        {
            if (relativeIndex < 10) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetHardStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetHardStageBlocks(stageIndex);
        }

        return GetNormalStageBlocks(stageIndex);
    }

    /// <summary>
    /// Volcano table, the steepest: the harder column alternates normal bands with very hard ones
    /// at positions 10 to 19 and 30 to 39.
    /// </summary>
    private static int GetVolcanoStageBlocks(int stageIndex, bool needToBeEasy)
    {
        int relativeIndex = stageIndex % GameInstance.Instance.ControlConstants.StageCountsInOneStageType;

        if (needToBeEasy)
        {
            if (relativeIndex < 10) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetHardStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetNormalStageBlocks(stageIndex);
        }
        else
        {
            if (relativeIndex < 10) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 20) return GetVeryHardStageBlocks(stageIndex);
            if (relativeIndex < 30) return GetNormalStageBlocks(stageIndex);
            if (relativeIndex < 40) return GetVeryHardStageBlocks(stageIndex);
        }

        return GetNormalStageBlocks(stageIndex);
    }


    /// <summary>
    ///  아주 낮은 난이도 스테이지 구성 블록개수 정책
    /// </summary>
    private static int GetVeryEasyStageBlocks(int stageIndex)
    {
        // Uses only the last digit: 0 to 4 draw 1 to 3 blocks, and 5 to 9 draw 3 to 5.
        int relativeIndex = stageIndex % 10;

        if (relativeIndex < 5) return GetRandomBlockCount(BlockCountSeletionType.Easy);
        if (relativeIndex < 10) return GetRandomBlockCount(BlockCountSeletionType.Normal);

        return GetRandomBlockCount(BlockCountSeletionType.Normal);
    }

    /// <summary>
    ///  낮은 난이도 스테이지 구성 블록개수 정책
    /// </summary>
    private static int GetEasyStageBlocks(int stageIndex)
    {
        // Mostly 1 to 3 blocks, but digits 4 and 9 draw the hard range of 4 to 6, a spike every
        // fifth stage.
        int relativeIndex = stageIndex % 10;

        if (relativeIndex < 4) return GetRandomBlockCount(BlockCountSeletionType.Easy);
        if (relativeIndex < 5) return GetRandomBlockCount(BlockCountSeletionType.Hard);
        if (relativeIndex < 9) return GetRandomBlockCount(BlockCountSeletionType.Easy);
        if (relativeIndex < 10) return GetRandomBlockCount(BlockCountSeletionType.Hard);

        return GetRandomBlockCount(BlockCountSeletionType.Normal);
    }

    /// <summary>
    ///  중간 난이도 스테이지 구성 블록개수 정책
    /// </summary>
    private static int GetNormalStageBlocks(int stageIndex)
    {
        // Trace: stage 57 has digit 7, skips the first three checks and draws Hard, giving 4 to 6
        // blocks. Digit 9 gives a fixed 6.
        int relativeIndex = stageIndex % 10;

        if (relativeIndex < 1) return GetRandomBlockCount(BlockCountSeletionType.Normal);
        if (relativeIndex < 4) return GetRandomBlockCount(BlockCountSeletionType.Easy);
        if (relativeIndex < 7) return GetRandomBlockCount(BlockCountSeletionType.Normal);
        if (relativeIndex < 9) return GetRandomBlockCount(BlockCountSeletionType.Hard);
        if (relativeIndex < 10) return GetRandomBlockCount(BlockCountSeletionType.VeryHard);

        return GetRandomBlockCount(BlockCountSeletionType.Normal);
    }


    /// <summary>
    ///  높은 난이도 스테이지 구성 블록개수 정책
    /// </summary>
    private static int GetHardStageBlocks(int stageIndex)
    {
        // Compared with the normal policy, digit 0 drops to easy, digits 2 and 3 rise to normal,
        // and digit 4 becomes a fixed 6.
        int relativeIndex = stageIndex % 10;

        if (relativeIndex < 2) return GetRandomBlockCount(BlockCountSeletionType.Easy);
        if (relativeIndex < 4) return GetRandomBlockCount(BlockCountSeletionType.Normal);
        if (relativeIndex < 5) return GetRandomBlockCount(BlockCountSeletionType.VeryHard);
        if (relativeIndex < 7) return GetRandomBlockCount(BlockCountSeletionType.Normal);
        if (relativeIndex < 9) return GetRandomBlockCount(BlockCountSeletionType.Hard);
        if (relativeIndex < 10) return GetRandomBlockCount(BlockCountSeletionType.VeryHard);

        return GetRandomBlockCount(BlockCountSeletionType.Normal);
    }

    /// <summary>
    ///  매우 어려운 난이도 스테이지 구성 블록개수 정책
    /// </summary>
    private static int GetVeryHardStageBlocks(int stageIndex)
    {
        // Same shape as the hard policy, except digits 0 and 1 draw 4 to 6 instead of 1 to 3, so
        // no digit goes below 3 blocks.
        int relativeIndex = stageIndex % 10;

        if (relativeIndex < 2) return GetRandomBlockCount(BlockCountSeletionType.Hard);
        if (relativeIndex < 4) return GetRandomBlockCount(BlockCountSeletionType.Normal);
        if (relativeIndex < 5) return GetRandomBlockCount(BlockCountSeletionType.VeryHard);
        if (relativeIndex < 7) return GetRandomBlockCount(BlockCountSeletionType.Normal);
        if (relativeIndex < 9) return GetRandomBlockCount(BlockCountSeletionType.Hard);
        if (relativeIndex < 10) return GetRandomBlockCount(BlockCountSeletionType.VeryHard);

        return GetRandomBlockCount(BlockCountSeletionType.Normal);
    }
}
