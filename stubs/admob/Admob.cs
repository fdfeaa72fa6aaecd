// A plain stand-in for the ad service, not the service itself: no ad is fetched or shown. An interstitial
// is ready once one has been requested, and showing it uses it up.
using UnityEngine;

namespace admob
{
    public class Admob
    {
        static Admob instance;
        bool interstitialReady;

        public static Admob Instance()
        {
            return instance ?? (instance = new Admob());
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void loadInterstitial()
        {
            Debug.Log("ad: interstitial requested");
            interstitialReady = true;
        }

        public void showInterstitial()
        {
            Debug.Log("ad: interstitial shown");
            interstitialReady = false;
        }
    }
}
