/*
 * Button handler that opens the leaderboard screen, but only when logged in.
 */
using UnityEngine;

public class SocialRank : MonoBehaviour
{
    public void OnClickedRank()
    {
        if(GameInstance.Instance.SocialPlatform.LoggedIn)
        {
            Social.ShowLeaderboardUI();
        }
    }
}
