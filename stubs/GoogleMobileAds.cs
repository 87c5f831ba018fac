// Stand-in for the Google Mobile Ads SDK: no ad service is reached. An ad loads unless its unit id
// is empty, and what a loaded ad would show is printed.
using System;

namespace GoogleMobileAds.Api {
    public static class MobileAds {
        /// <summary>
        /// Does nothing in this stub, unlike the SDK, which starts its initialization here.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdSize {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs {
        public string Message;
    }

    public class BannerView {
        readonly string adUnitId;
        readonly AdPosition position;
        bool loaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (!loaded) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "the banner's ad unit id is empty" });
        }

        public void Show() {
            if (loaded) Console.WriteLine("[ads] banner shown at the " + position.ToString().ToLower());
        }

        public void Hide() {
            if (loaded) Console.WriteLine("[ads] banner hidden");
        }
    }

    public class InterstitialAd {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded) Console.WriteLine("[ads] interstitial loaded");
        }

        public bool IsLoaded() => loaded;

        public void Show() => Console.WriteLine("[ads] interstitial shown");
    }
}
