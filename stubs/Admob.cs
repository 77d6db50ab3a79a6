// Stand-in for the AdMob ad plug-in (namespace admob): there is no ad network here. An
// interstitial loads once the SDK is initialised, unless the environment variable ADMOB_NO_FILL
// is 1 (the network has no ad to give); showing an ad writes a line instead of drawing it.
using System;
using UnityEngine;

namespace admob
{
    public enum AdSize { Banner }

    public enum AdPosition { TOP_CENTER }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        bool initialised;
        bool interstitialReady;

        public static Admob Instance()
        {
            return instance;
        }

        public void initAdmob(string bannerID, string interstitialID)
        {
            initialised = true;
        }

        public void loadInterstitial()
        {
            interstitialReady = initialised && Environment.GetEnvironmentVariable("ADMOB_NO_FILL") != "1";
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void showInterstitial()
        {
            if (interstitialReady)
            {
                Debug.Log("Admob: interstitial shown");
                interstitialReady = false;
            }
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            Debug.Log("Admob: banner " + instanceName + " (" + size + ") shown at " + position);
        }
    }
}
