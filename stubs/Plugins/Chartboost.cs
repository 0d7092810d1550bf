// Stand-in for the Chartboost ads SDK (ChartboostSDK): shows no ad, logs the interstitial request.
using UnityEngine;

namespace ChartboostSDK {

	public enum CBLocation { LevelStart }

	public static class Chartboost {
		public static void showInterstitial(CBLocation location) {
			Debug.Log("Chartboost interstitial at " + location);
		}
	}
}
