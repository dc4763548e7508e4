/// <summary>
/// Wraps a native rate-us dialog that is created and wired once in the constructor. TryShow opens
/// it only while the save data's Rated flag is false. When the dialog closes as rated or declined,
/// the flag is saved as true, so either answer stops later prompts.
/// </summary>
public class RatingPopUpControl
{
    private const string appleId = "APPLE_APP_ID";
    private const string androidAppUrl = "https://play.google.com/store/apps/details?id=ANDROID_APP_ID";
    
    private MobileNativeRateUs ratePopUp;

    public RatingPopUpControl()
    {
        ratePopUp = new MobileNativeRateUs("Like this game?", "Please rate us!");
        ratePopUp.OnComplete += OnRatePopUpClose;
        SetUpIds();
    }

    public void TryShow()
    {
        if (GameInstance.Instance.SaveData.Data.Rated == false)
        {
            ratePopUp.Start();
        }
    }

    private void SetUpIds()
    {
        ratePopUp.SetAndroidAppUrl(androidAppUrl);
    }

    private void OnRatePopUpClose(MNDialogResult result)
    {
        // Any other result leaves the flag unchanged, so the dialog can open again on a later
        // TryShow.
        switch (result)
        {
            //RATE	
            case MNDialogResult.RATED:
                SetRated();
                break;
            //DECLINE	
            case MNDialogResult.DECLINED:
                SetDeclined();
                break;
        }
    }

    private void SetRated()
    {
        GameInstance.Instance.SaveData.SaveRatedStatus(true);
    }

    private void SetDeclined()
    {
        GameInstance.Instance.SaveData.SaveRatedStatus(true);
    }
}
