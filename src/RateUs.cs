/*
 * Registers itself with GameControl and hides at startup until Open is called; each player choice
 * sets GameControl.enableRateUs (true to ask again, false to stop) and closes the Bounce window.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUs : MonoBehaviour {

	Bounce window;
	Text windowMessage;

	private void Awake() {

		// Set before SetActive(false), so other code can reach this hidden pop-up and call Open.
		GameControl.rateUs = this;

		Text[] texts =  gameObject.GetComponentsInChildren<Text> ();
		// Takes the second Text among the children; fewer than two throws.
		windowMessage = texts [1];
		window = gameObject.GetComponentInChildren<Bounce> ();
		gameObject.SetActive (false);
	}


	// Use this for initialization
	void Start () {
		// Runs on first activation, because Awake deactivated the object.
		windowMessage.text = GameControl.rateUsMessage;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Open(){
		gameObject.SetActive (true);
	}

	public void Close() {
		window.Close ();
	}
		
	public void RateUsPopup() {
		GameControl.enableRateUs = true;
		window.Close ();
		// enableRateUs stays true here, so the player may be asked again.
		Application.OpenURL (GameControl.AndroidStoreURL);

	}

	private void onRatePopUpClose (IOSDialogResult result) {
		switch (result)
		{
		case IOSDialogResult.RATED:
			AfterRate ();
			break;
		case IOSDialogResult.REMIND:
			LaterOn ();
			break;
		case IOSDialogResult.DECLINED:
			Never ();
			break;
		}
	}

	public void AfterRate() {
		GameControl.enableRateUs = false;
		window.Close ();
	}

	public void LaterOn() {
		Debug.Log ("LaterON");
		GameControl.enableRateUs = true;
		window.Close ();
	}

	public void Never() {
		Debug.Log ("Never");
		GameControl.enableRateUs = false;
		window.Close ();
	}

}
