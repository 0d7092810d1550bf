// Stand-in for the AppsFlyer SDK (attribution and event tracking): sends nothing, logs each event.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer {
	private static string devKey;

	public static void setAppsFlyerKey(string key) {
		devKey = key;
	}

	public static void trackAppLaunch() {
		Debug.Log("AppsFlyer app launch (key " + devKey + ")");
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) {
		string text = "AppsFlyer event " + eventName;
		foreach (KeyValuePair<string, string> v in eventValues) text += " " + v.Key + "=" + v.Value;
		Debug.Log(text);
	}
}

// Stand-in for the AppsFlyer SDK's callback component (it receives the SDK's answers; the stand-in sends none).
public class AppsFlyerTrackerCallbacks : MonoBehaviour {
}
