using UnityEngine;
using System.Timers;

namespace SelteMex
{
    public class TimerHandler : MonoBehaviour
    {
        public static System.Timers.Timer aTime;
        // The main thread's context, taken in SetTimer, so that each tick runs there.
        static System.Threading.SynchronizationContext mainThread;

        public void StartInvokeRepeating()
        {
            // The first check runs after 0.1 s, then once a second until an interstitial is shown.
            InvokeRepeating("callChartAds", 0.1f, 1);
        }
        public void callChartAds()
        {
            print("Chartboost Invoke Repeating");
            // With no cached ad, this requests one so that a later tick can find it ready.
            if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
                CancelInvoke("callChartAds");
                MelrovikAds.canCallAdFail = true;
                // This object exists for a single ad, so destroying it ends the retries for good.
                Destroy(this.gameObject);
            }
            else
            {
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
            }
        }
        public static void SetTimer()
        {
            mainThread = System.Threading.SynchronizationContext.Current;
            if (aTime == null)
            {
                // Create a timer with a one second interval.
                aTime = new System.Timers.Timer(1000);
            }
            // Hook up the Elapsed event for the timer. 
            aTime.Elapsed += OnTimedEvent;
            // AutoReset keeps the event firing every second until OnTimedEvent turns it off.
            aTime.AutoReset = true;
            aTime.Enabled = true;
        }

        private static void OnTimedEvent(System.Object source, ElapsedEventArgs e)
        {
            // Elapsed comes on a pool thread; the tick is handed to the main thread, as the engine,
            // the ad plugin and aTime are only touched there.
            if (System.Threading.SynchronizationContext.Current != mainThread)
            {
                mainThread.Post(state => OnTimedEvent(source, e), null);
                return;
            }
            print("Chartboost Time Event");
            if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
                // The timer is disabled and the handler unhooked after a show, so nothing more
                // fires until SetTimer runs again.
                aTime.Enabled = false;
                aTime.Elapsed -= OnTimedEvent;
            }
            else
            {
                ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
            }
        }
    }
}
