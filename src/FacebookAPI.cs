/*
 * Keeps a single scene-surviving object that starts the Facebook SDK, tracks when startup has
 * succeeded, and forwards purchase and gameplay events to its analytics. Awake registers the
 * instance in GameControl.facebook and starts Init, whose callback sets initFinished. The SDK's
 * hide callback pauses game time while its overlay covers the game, and returning from the
 * background logs another app activation. Every report method does nothing until the SDK is
 * initialized, so events sent earlier are dropped.
 */
using Facebook.Unity;
using UnityEngine;
using System.Collections.Generic;


public class FacebookAPI : MonoBehaviour {

	
	public bool initFinished = false;
	
	//**********************************************
	
	//**********************************************
	
	void Awake(){
		
		// Kept across scene loads so the SDK callbacks registered in Init still reach a live
		// object.
		DontDestroyOnLoad (gameObject);
		GameControl.facebook = this;
		
		Init();
		
	}
	
	//**********************************************
	
	void Start () {
	
	}
	
	//**********************************************
	
	void Update () {
	
	}
	
	//**********************************************
	
	public void Init () {
	
		// Cleared here and set again only by a successful InitCallback, so it stays false if
		// startup fails.
		initFinished = false;
		
		if (!FB.IsInitialized) {
		
			FB.Init(InitCallback, OnHideUnity);
			Debug.Log("Init Facebook");
		
		} else {
		
			// Already initialized, for example on a second Init call, so only the app activation
			// is logged again.
			FB.ActivateApp();
			
		}
	
	}
	
	//**********************************************
	
	private void InitCallback () {
	
		if (FB.IsInitialized) {
		
			FB.ActivateApp();
			
			FB.Mobile.ShareDialogMode = ShareDialogMode.DEFAULT;

			Debug.Log("Callback Facebook");
			
			initFinished = true;
		
		} else {
		
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	
	}
	
	//**********************************************
	
	private void OnHideUnity (bool isGameShown) {
	
		Debug.Log("Callback OnHideUnity");
		
		// A time scale of 0 freezes time-scaled updates until the SDK reports the game shown
		// again.
		if (!isGameShown) {
		
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		
		} else {
		
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
			
		}
	
	}
	
	//**********************************************
	
	private void OnApplicationPause(bool pauseStatus) {
	
		// Runs only on resume; a false pauseStatus means the app is back in the foreground.
		if (!pauseStatus) 
		{
			if (FB.IsInitialized) {
				FB.ActivateApp();
			} else {
				if(initFinished) {		
					FB.Init(InitCallback, OnHideUnity);
				}
			}
		}
	
	}
	
	//**********************************************
	
	public void ReportBuyEvent(float productPrice, string productCurrency, string productIdentifier) {

		if (FB.IsInitialized) {

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			
			// The product identifier goes under the KFP_packagename key next to the price and
			// currency.
			parameters["KFP_packagename"] = productIdentifier;
			FB.LogPurchase(productPrice, productCurrency, parameters);
			
		}

	}
	
	//**********************************************
	
	public void ReportGameEvent(string gameEvent, float eventValue, string gameParameter) {

		if (FB.IsInitialized) {

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Details", gameParameter);
			parameters.Add("ABTest", GameControl.ABTest);

			FB.LogAppEvent(gameEvent, eventValue, parameters);
			
		}
	
	}
	
	//**********************************************
	
	public void ReportGameEvent(string gameEvent, float eventValue, Dictionary<string, object> gameEventParameters) {

		if (FB.IsInitialized) {
			
			// This changes the caller's dictionary, and Dictionary.Add throws if it already has an
			// ABTest key.
			gameEventParameters.Add("ABTest", GameControl.ABTest);
			
			FB.LogAppEvent(gameEvent, eventValue, gameEventParameters);
		}
	
	}
	

}
