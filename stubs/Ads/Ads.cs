// Stand-ins for the ad services AdMob, Unity Ads and Heyzap (ad services are not rebuilt). There is
// no ad network here: none has an ad until its one switch, adReady, is set by the host or a test; a
// shown ad then reports a completed view to the code's callback or listener.
using System;
using System.Collections.Generic;

namespace admob
{
    public class Admob
    {
        static Admob instance;
        public bool adReady;
        public readonly List<string> removedBanners = new List<string>();

        public static Admob Instance()
        {
            return instance ?? (instance = new Admob());
        }

        public void removeBanner(string name)
        {
            removedBanners.Add(name);
        }

        public bool isRewardedVideoReady()
        {
            return adReady;
        }

        public void showRewardedVideo()
        {
            Console.WriteLine("AdMob: rewarded video shown");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool adReady;

        public static bool IsReady(string placementId)
        {
            return adReady;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads: " + placementId + " shown");
            options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        public static bool adReady;
        static AdDisplayListener listener;

        public static bool IsAvailable()
        {
            return adReady;
        }

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            if (adReady)
                listener?.Invoke("available", "");
        }

        public static void Show()
        {
            Console.WriteLine("Heyzap: incentivized ad shown");
            listener?.Invoke("incentivized_result_complete", "");
        }
    }
}
