using UnityEngine;

public class OrderDisable : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (!GameControl.useOrders) {
			gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
