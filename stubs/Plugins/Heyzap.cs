// Stand-in for the Heyzap ad network plug-in: a fetch makes an ad available, a show uses it up and
// tells the listener what a real ad would; each show or removal prints a line.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int options) { Console.WriteLine("ads: started"); }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static bool available;
        static AdDisplayListener listener;

        public static bool IsAvailable() { return available; }
        /// <summary>
        /// In this stub a fetch makes an ad available at once; in the Heyzap SDK a fetch is
        /// asynchronous and may bring no ad.
        /// </summary>
        public static void Fetch() { available = true; }
        public static void SetDisplayListener(AdDisplayListener l) { listener = l; }

        public static void Show()
        {
            if (!available) return;
            available = false;
            Console.WriteLine("ads: interstitial shown");
            if (listener != null) { listener("show", "default"); listener("hide", "default"); }
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static bool available;
        static AdDisplayListener listener;

        public static bool IsAvailable() { return available; }
        public static void Fetch() { available = true; }
        public static void SetDisplayListener(AdDisplayListener l) { listener = l; }

        /// <summary>The video is watched to the end.</summary>
        public static void Show()
        {
            if (!available) return;
            available = false;
            Console.WriteLine("ads: video shown");
            if (listener != null)
            {
                listener("show", "default");
                // The video always counts as completed here; the SDK can instead report an
                // incomplete result.
                listener("incentivized_result_complete", "default");
                listener("hide", "default");
            }
        }
    }

    public class HZBannerShowOptions
    {
        public string Tag;
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { Console.WriteLine("ads: banner shown at " + options.Position); }
        public static void Destroy() { Console.WriteLine("ads: banner removed"); }
    }
}
