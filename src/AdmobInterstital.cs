using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdmobInterstital {

    private InterstitialAd interstitial;
    private EventHandler<EventArgs> OnClosedCallback;
    
    public AdmobInterstital(EventHandler<EventArgs> callback) {
        OnClosedCallback = callback;
        Load();
    }

    public void Load() {
        RequestInterstitial();
    }

    public void Show() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        } else {
            OnClosedCallback(null, null);
        }
    }

    public void Hide() {
        interstitial.Destroy();
    }

    private void RequestInterstitial() {
#if UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);

        // Set Callbacks
        interstitial.OnAdClosed += OnClosedCallback;

        // Initialize Builder
        AdRequest request = new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }
}
