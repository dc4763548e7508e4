using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdmobBanner {
#if UNITY_ANDROID
    const string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
    const string adUnitId = "YOUR_IOS_BANNER_AD_UNIT_ID";
#else
    const string adUnitId = "unexpected_platform";
#endif

    BannerView bannerView;
    bool isBannerLoaded = false;

    public AdmobBanner() {
        Show();
    }

    public void Show() {
        if (bannerView == null) {
            CreateBanner();
        }
        if (!isBannerLoaded) {
            RequestBanner();
        }
        bannerView.Show();
    }

    public void Hide() {
        bannerView.Hide();
    }

    private void RequestBanner() {
        AdRequest request = new AdRequest.Builder().AddTestDevice(AdRequest.TestDeviceSimulator).Build();

        // Request a banner ad with the builder.
        bannerView.LoadAd(request);
    }

    private void CreateBanner() {
        // Create a 320x50 banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += OnAdLoaded;
    }

    private void OnAdLoaded(object sender, EventArgs args) {
        isBannerLoaded = true;
    }
}
