/*
 * Activates Google Play Games as the Social backend, signs the local user in, and passes the login
 * result to the ranking and achievement controls.
 */
using UnityEngine;

public class SocialPlatform
{
    public SocialPlatformRankingControl RankingControl = new SocialPlatformRankingControl();

    public SocialPlatformAchievementControl AchievementControl = new SocialPlatformAchievementControl();

    public SocialPlatform()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();

        // If the user is already signed in, the result is applied at once; otherwise it arrives
        // later through the callback, so LoggedIn stays false until then.
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                OnLoggedIn(success);
            });
        }
        else
        {
            OnLoggedIn(true);
        }
    }

    public bool LoggedIn { get; private set; }

    void OnLoggedIn(bool loggedIn)
    {
        this.LoggedIn = loggedIn;

        this.RankingControl.SetLogInInfo(loggedIn);
        this.AchievementControl.SetLogInInfo(loggedIn);
    }
}
