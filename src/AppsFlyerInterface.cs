/*
 * Keeps a single scene-surviving object that starts the AppsFlyer SDK and forwards game and purchase
 * events to it, as FacebookAPI does for Facebook. Awake registers the instance in GameControl.appsflyer.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppsFlyerInterface : MonoBehaviour {

	void Awake() {
		DontDestroyOnLoad(gameObject);
		GameControl.appsflyer = this;

		AppsFlyer.setAppsFlyerKey(GameControl.AppsFlyerDevId);
		AppsFlyer.trackAppLaunch();
	}

	public void ReportGameEvent(string gameEvent, float eventValue, string gameParameter) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("Value", eventValue.ToString());
		parameters.Add("Details", gameParameter);
		ReportGameEvent(gameEvent, parameters);
	}

	public void ReportGameEvent(string gameEvent, Dictionary<string, string> gameEventParameters) {
		gameEventParameters["ABTest"] = GameControl.ABTest;
		AppsFlyer.trackRichEvent(gameEvent, gameEventParameters);
	}

	public void ReportBuyEvent(float productPrice, string productCurrency, string productIdentifier) {
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("Revenue", productPrice.ToString());
		parameters.Add("Currency", productCurrency);
		parameters.Add("ContentId", productIdentifier);
		AppsFlyer.trackRichEvent("Purchase", parameters);
	}
}
