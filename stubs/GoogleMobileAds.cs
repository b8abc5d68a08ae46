// Stands in for the AdMob plugin (GoogleMobileAds.Api), not AdMob: no network and no ad is drawn.
// An ad loads when it has an ad unit id and fails to load without one; a shown interstitial is
// closed by the viewer at once; a shown video plays to its end and must be loaded again. What is
// shown, and each video loaded, is written to the console.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        readonly string adUnitId;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        // Whether a banner shows on the screen.
        public static bool showing { get; internal set; }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (!loaded)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
            }
        }

        public void Show() => showing = loaded;

        public void Hide() => showing = false;

        public void Destroy() => loaded = false;
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request) => loaded = !string.IsNullOrEmpty(adUnitId);

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.Error.WriteLine("AdMob: interstitial shown");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Destroy() => loaded = false;
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded)
            {
                Console.Error.WriteLine("AdMob: rewarded video loaded");
            }
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.Error.WriteLine("AdMob: rewarded video shown");
                OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
