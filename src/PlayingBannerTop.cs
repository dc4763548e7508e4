using UnityEngine;

//상단에 달리는 찔끔 배너.
public class PlayingBannerTop {

    private AdmobBanner admob;

    /// <summary>
    /// The banner is only created when ads are not removed, so admob stays null otherwise.
    /// </summary>
    public PlayingBannerTop() {
        //광고제거 했으면 바로 리턴
        if (!GameInstance.Instance.SaveData.Data.AdRemoved) {
            admob = new AdmobBanner();
        }
        
	}

    public void TryShow() {
        if (!GameInstance.Instance.SaveData.Data.AdRemoved) {
            admob.Show();
        }
    }

    public void Hide() {
        // When ads were removed, admob was never created and there is nothing to hide.
        if (admob != null) {
            admob.Hide();
        }
    }
}
