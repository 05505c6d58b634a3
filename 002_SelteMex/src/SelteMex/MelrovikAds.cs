using UnityEngine;

namespace SelteMex
{
    public class MelrovikAds
    {
        public static bool canCallAdFail;

        public static void destroyBanners()
        {
            Debug.Log("Banners removed");
        }

        public static void getInterestitial(string location)
        {
            if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
            }
            else
            {
                // No ad is ready: ask for one, and let a TimerHandler, living for this one ad, retry
                // once a second until it shows.
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
                new GameObject("TimerHandler").AddComponent<TimerHandler>().StartInvokeRepeating();
            }
        }
    }
}
