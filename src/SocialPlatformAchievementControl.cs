/*
 * Reports achievement progress to the Social API by index into a fixed key table. When login is
 * set to true, it reports zero progress for every key; after that, boss stage clears and counters
 * each unlock one entry by reporting 100. Nothing is reported while logged out, so calls made
 * before login are dropped, not queued.
 */
using UnityEngine;

public class SocialPlatformAchievementControl
{
    /// <summary>
    /// Order matters: the CheckAchievement calls below refer to positions 0 to 9 in this table, so
    /// inserting or reordering entries changes which achievement each call unlocks.
    /// </summary>
    static string[] AchievementKeys = new string[]
    {
        "ACHIEVEMENT_ID_FOREST_SAVIOUR", // (ForestSaviour)Play and clear stage 40
        "ACHIEVEMENT_ID_EXORCIST", // (Exorcist)Play and clear stage 80
        "ACHIEVEMENT_ID_A_CALM_SEA", // (ACalmSea)Play and clear stage 120
        "ACHIEVEMENT_ID_GOLEM_BREAKER", // (GolemBreaker)Play and clear stage 160
        "ACHIEVEMENT_ID_DRAGON_SLAYER", // (DragonSlayer)Play and clear stage 200
        "ACHIEVEMENT_ID_BALL_MAGICIAN", // (BallMagician)Hit ball more than 100 times
        "ACHIEVEMENT_ID_RAILGUNNER", // (Railgunner)Shoot railgun more than 100 times
        "ACHIEVEMENT_ID_BALLTIPLIER", // (Balltiplier)Accumulate the ball item more than 100 times
        "ACHIEVEMENT_ID_TREASURE_HUNTER", // (TreasureHunter)Collect coins more than 500 in a single stage
        "ACHIEVEMENT_ID_MIMIC_HUNTER", // (MimicHunter)Game over due to touching Mimic more than 500 times
    };

    bool loggedIn;

    public void SetLogInInfo(bool loggedIn)
    {
        this.loggedIn = loggedIn;

        CheckOpen();
    }

    void CheckOpen()
    {
        if (loggedIn)
        {
            for (int i = 0; i < AchievementKeys.Length; ++i)
            {
                // Reports progress 0 for each key every time login is set to true; whether each
                // report succeeds is ignored.
                Social.ReportProgress(AchievementKeys[i], 0, (bool success) =>
                    {
                    });
            }
        }
    }

    public void CheckBossKillAchievement(int stageIndex)
    {
        // Stage indexes are zero-based, so index 39 is stage 40; any index not listed unlocks
        // nothing.
        switch(stageIndex)
        {
            case 39:
                CheckAchievementForestSaviour();
                break;
            case 79:
                CheckAchievementExorcist();
                break;
            case 119:
                CheckAchievementACalmSea();
                break;
            case 159:
                CheckAchievementGolemBreaker();
                break;
            case 199:
                CheckAchievementDragonSlayer();
                break;
        }
    }

    void CheckAchievementForestSaviour()
    {
        CheckAchievement(0);
    }

    void CheckAchievementExorcist()
    {
        CheckAchievement(1);
    }

    void CheckAchievementACalmSea()
    {
        CheckAchievement(2);
    }

    void CheckAchievementGolemBreaker()
    {
        CheckAchievement(3);
    }

    void CheckAchievementDragonSlayer()
    {
        CheckAchievement(4);
    }

    const int AchieveBallMagicianPoint = 100;
    public void CheckAchievementBallMagician(int count)
    {
        // The comparison is strictly greater, so a count of exactly 100 does not unlock and 101
        // does; the other counters below use the same rule.
        if(count > AchieveBallMagicianPoint)
        {
            CheckAchievement(5);
        }
    }

    const int AchieveRailgunnerPoint = 100;
    public void CheckAchievementRailgunner(int count)
    {
        if(count > AchieveRailgunnerPoint)
        {
            CheckAchievement(6);
        }
    }

    const int AchieveBalltiplierPoint = 100;
    public void CheckAchievementBalltiplier(int count)
    {
        if(count > AchieveBalltiplierPoint)
        {
            CheckAchievement(7);
        }
    }

    const int AchieveTreasureHunterPoint = 500;
    public void CheckAchievementTreasureHunter(int count)
    {
        // The threshold is 500 here and for MimicHunter: a count of 500 is not enough, and 501
        // unlocks.
        if(count > AchieveTreasureHunterPoint)
        {
            CheckAchievement(8);
        }
    }

    const int AchieveMimicHunterPoint = 500;
    public void CheckAchievementMimicHunter(int count)
    {
        if(count > AchieveMimicHunterPoint)
        {
            CheckAchievement(9);
        }
    }

    void CheckAchievement(int index)
    {
        if(loggedIn)
        {
            // Reports 100 as full completion, and does so again on every qualifying call; the
            // result callback is ignored.
            Social.ReportProgress(AchievementKeys[index], 100, (bool success) =>
            {
            });
        }
    }
}
