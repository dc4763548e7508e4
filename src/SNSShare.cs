using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Shares a screenshot with a store-link message through the Android share chooser. Only one share
/// runs at a time.
/// </summary>
public class SNSShare : MonoBehaviour {

	const string appleUrl = "https://itunes.apple.com/app/brick-break-hero/idAPP_STORE_ID"; // your app's Apple store URL.
	const string androidUrl = "https://play.google.com/store/apps/details?id=ANDROID_PACKAGE_ID"; // your app's Google Play store URL.

    const string shareMsgByTitle = "Brick Break Hero\nSee my collections!\n\nAndroid:{0}\nIOS:{1}"; // the text that sent along with all shares from Title.
    const string shareMsgByPlayingUI = "Brick Break Hero\nI reached stage {0}!\n\nAndroid:{1}\nIOS:{2}"; // the text that sent along with all shares from PlayingUI.

	bool isProcessing = false; // used to lock multiple button press

	public string ScreenshotName = "screenshot.png"; // screenshot image file name.

	public void OnClickedShareFromPlayingUI()
	{
        GameInstance.Instance.UIControl.ShowPlayingUI();
        // Switches to the playing UI before the delayed capture so the screenshot shows it; the
        // pause UI comes back after sharing. The stage index is zero-based: index 39 reads "stage
        // 40".
        ShareScreenshotWithText(string.Format(shareMsgByPlayingUI, GameInstance.Instance.StageManager.GetCurrentStageIndex() + 1, androidUrl, appleUrl), true);
    }

    public void OnClickedShare()
    {
        ShareScreenshotWithText(string.Format(shareMsgByTitle, androidUrl, appleUrl), false);
    }

	/// <summary>
	/// Share a screenshot image with shareText.
	/// </summary>
	/// <param name="text">Share text.</param>
	public void ShareScreenshotWithText( string text, bool fromPauseUI ){
		// return right away if already in progress
		if (isProcessing)
			return;
		
		// Set before the coroutine starts, so presses during the delay are ignored. It is cleared
		// when delayedShare ends, also when the share fails.
		isProcessing = true;

		// start the coroutine
		StartCoroutine(delayedShare( text, fromPauseUI ));
	}

	IEnumerator delayedShare ( string text, bool fromPauseUI ) {
        if (fromPauseUI)
        {
            yield return new WaitForSeconds(0.05f); // wait for graphics to render
        }
        else
        {
            yield return new WaitForSeconds(0.35f); // wait for graphics to render
        }
        
		// Take Screenshot
		string screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
		CaptureImage (screenShotPath);
		
		// The capture is written later, not during the call, so this polls once per frame. The
		// share does not start until the file appears.
		while (!File.Exists (screenShotPath)) {
			yield return null;
		}

		// Share on Android platform.
		try {
			Share(text, screenShotPath, "");
		} finally {
			isProcessing = false;

			if (fromPauseUI)
			{
				GameInstance.Instance.UIControl.ShowPauseUI();
			}
		}
    }

	// Remove an old screenshot and capture a new one.
	void CaptureImage(string path)
	{
		// The old file is deleted first so the wait loop waits for the new capture rather than
		// finding the previous one.
		if (File.Exists (path)) {
			File.Delete (path);
		}
		
		// Given a bare file name, Unity writes it under persistentDataPath on mobile, matching the
		// path polled in delayedShare.
		Application.CaptureScreenshot (ScreenshotName);
	}
	
	/// <summary>
	/// Android only: builds an ACTION_SEND intent carrying the PNG and the text, then opens the
	/// system chooser.
	/// </summary>
	public void Share(string shareText, string imagePath, string url, string subject = "")
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		// subject becomes the chooser title; it is empty by default.
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
		currentActivity.Call ("startActivity", jChooser);
	}
}
