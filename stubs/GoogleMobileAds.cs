// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): an ad service where no ad ever
// loads. Banners remember whether the game asked to show them so a host can read it.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom,
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();

        private AdSize()
        {
        }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        private AdRequest()
        {
        }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        private static readonly List<BannerView> all = new List<BannerView>();

        /// <summary>Every banner created since the last Reset (host read).</summary>
        public static IReadOnlyList<BannerView> All { get { return all; } }

        // Never raised: no ad loads here.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning restore CS0067

        public bool IsShowing { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            all.Add(this);
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            IsShowing = true;
        }

        public void Hide()
        {
            IsShowing = false;
        }

        internal static void Reset()
        {
            all.Clear();
        }
    }

    public class InterstitialAd
    {
        // Never raised: no ad loads, so none is shown or closed.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public bool IsLoaded()
        {
            return false;
        }

        public void Show()
        {
        }

        public void Destroy()
        {
        }
    }
}
