// Stand-in for the Chartboost interstitial ad SDK: caching makes one ad ready for a location, and
// showing logs the show and uses the ad up. No ad service is reached.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		static HashSet<CBLocation> ready = new HashSet<CBLocation>();

		public static bool hasInterstitial(CBLocation location) { return ready.Contains(location); }

		public static void cacheInterstitial(CBLocation location) { ready.Add(location); }

		public static void showInterstitial(CBLocation location)
		{
			if (ready.Remove(location)) Debug.Log("Interstitial shown at " + location);
		}
	}
}
