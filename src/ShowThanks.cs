/*
 * The thanks message shown after a purchase: registers itself in GameControl.thanksMessage and hides
 * until Open is called; its Bounce window closes it again.
 */
using UnityEngine;

public class ShowThanks : MonoBehaviour {

	void Awake() {
		GameControl.thanksMessage = this;
		gameObject.SetActive(false);
	}

	public void Open() {
		gameObject.SetActive(true);
	}
}
