// Stand-in for the AdMob SDK: interstitial ads. An ad loads at once and Show raises AdOpened and
// AdClosed; with the no-fill switch on, the load raises AdFailedToLoad and nothing is loaded.
using System;

namespace GoogleMobileAds.Api {

    public class AdRequest {
        public class Builder {
            public AdRequest Build() {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs {
        public string Message { get; set; }
    }

    public class InterstitialAd {
        // The no-fill switch: off at first; a test or an input line turns it on.
        public static bool NoFill { get; set; }

        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) {
            loaded = !NoFill;
            if (!loaded && AdFailedToLoad != null) {
                AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        public bool IsLoaded() {
            return loaded;
        }

        public void Show() {
            if (!loaded) {
                return;
            }
            loaded = false;
            Console.WriteLine("ad: AdMob interstitial " + adUnitId + " shown");
            if (AdOpened != null) {
                AdOpened(this, EventArgs.Empty);
            }
            if (AdClosed != null) {
                AdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy() {
            loaded = false;
        }
    }
}
