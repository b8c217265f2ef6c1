// Stand-in for the ad services (Unity Ads and Google Mobile Ads), not their code: no network, no real ads.
// A load with an ad unit id succeeds; showing a loaded ad prints it and uses it up.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Nothing in the game initializes the service, so no ad is ever ready.</summary>
        public static bool IsReady() => false;

        public static void Show() => Console.WriteLine("Unity ad shown");
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize
    {
        Banner
    }

    public enum AdPosition
    {
        Bottom
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (!string.IsNullOrEmpty(adUnitId))
                Console.WriteLine("Banner ad " + adUnitId + " shown");
        }

        public void Destroy() => Console.WriteLine("Banner ad " + adUnitId + " removed");
    }

    public abstract class FullScreenAd
    {
        string adUnitId;
        bool loaded;

        protected void Load(string id)
        {
            adUnitId = id;
            loaded = !string.IsNullOrEmpty(id);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine(GetType().Name + " " + adUnitId + " shown");
            Shown();
        }

        protected virtual void Shown()
        {
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        readonly string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load(adUnitId);
    }

    /// <summary>One for the whole run; watching it to the end raises OnAdRewarded.</summary>
    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        protected override void Shown() => OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
    }
}
