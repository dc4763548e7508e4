/*
 * Submits the coin total to the high-score leaderboard, but only while logged in; the result
 * callback is ignored.
 */
using UnityEngine;

public class SocialPlatformRankingControl
{
    bool loggedIn;

    public void SetLogInInfo(bool loggedIn)
    {
        this.loggedIn = loggedIn;
    }

    public void RenewHighScoreRanking(int coin)
    {
        if(loggedIn)
        {
            Social.ReportScore(coin, "LEADERBOARD_ID_HIGH_SCORE", (bool success) =>
            {
            });
        }
    }
}
