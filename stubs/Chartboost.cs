// Stand-in for the Chartboost SDK: interstitial ads. An interstitial asked for arrives a frame
// later, as over a network, and is shown only where shouldDisplayInterstitial then agrees; with
// the no-fill switch on, the load fails with NoAdFound instead.
using System;
using UnityEngine;

namespace ChartboostSDK {

    public enum CBImpressionError {
        Internal, NoAdFound
    }

    public class CBLocation {
        public static readonly CBLocation GameOver = new CBLocation("Game Over");

        readonly string location;

        CBLocation(string location) {
            this.location = location;
        }

        public override string ToString() {
            return location;
        }
    }

    public class Chartboost : MonoBehaviour {
        public static event Func<CBLocation, bool> shouldDisplayInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

        // The no-fill switch: off at first; a test or an input line turns it on.
        public static bool NoFill { get; set; }

        static Chartboost sdk;
        CBLocation requested;
        CBLocation shown;

        // Caching only makes the real SDK faster; the stand-in fetches nothing ahead.
        public static void cacheInterstitial(CBLocation location) {
        }

        public static void showInterstitial(CBLocation location) {
            if (sdk == null) {
                sdk = new GameObject("Chartboost").AddComponent<Chartboost>();
            }
            sdk.requested = location;
        }

        public static bool isImpressionVisible() {
            return sdk != null && sdk.shown != null;
        }

        public static bool isAnyViewVisible() {
            return isImpressionVisible();
        }

        // The player taps the ad on screen.
        public static void ClickInterstitial() {
            if (isImpressionVisible() && didClickInterstitial != null) {
                didClickInterstitial(sdk.shown);
            }
        }

        // The player closes the ad.
        public static void CloseInterstitial() {
            if (isImpressionVisible()) {
                sdk.shown = null;
                Console.WriteLine("ad: Chartboost interstitial closed");
            }
        }

        void Update() {
            if (requested == null) {
                return;
            }
            CBLocation location = requested;
            requested = null;
            if (NoFill) {
                if (didFailToLoadInterstitial != null) {
                    didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
                }
            } else if (shouldDisplayInterstitial == null || shouldDisplayInterstitial(location)) {
                shown = location;
                Console.WriteLine("ad: Chartboost interstitial shown at " + location);
            }
        }
    }
}
