/*
 * Button handler that opens the platform's achievements screen, doing nothing unless the social
 * login has succeeded.
 */
using UnityEngine;

public class SocialAchievement : MonoBehaviour
{
    public void OnClickedRank()
    {
        if (GameInstance.Instance.SocialPlatform.LoggedIn)
        {
            Social.ShowAchievementsUI();
        }
    }
}
