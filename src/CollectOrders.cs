/*
 * Runs a three-second collection box while the OrdersBox booster is active. The box is closed for
 * the first half second, then open for two seconds while the order manager is asked for all orders
 * each frame. At the end it is hidden again and the booster is reset.
 */
using UnityEngine;

public class CollectOrders : MonoBehaviour {

	public GameObject[] collect;

	float collectTimer;
	float totalTime = 3;
	float closeTime = 2.5f;
	float finishTime = 0.5f;
	bool disableBox = false;

	OrderManager orders;

	// Use this for initialization
	void Start () {
		orders = JMFUtils.gm.gameObject.GetComponent<OrderManager>();
		Disable ();
	}
	
	// Update is called once per frame
	void Update () {
		if (collectTimer > 0) {

			collectTimer -= Time.deltaTime;

			// Below 0.5 s both Open and Close run each frame with Close last, so the box shows
			// closed. GetAllOrders keeps being called until the timer ends.
			if (collectTimer <= closeTime) {

				Open ();

				orders.GetAllOrders();

				if (collectTimer <= finishTime) {

					Close ();

					if (collectTimer <= 0) {
						collectTimer = 0;
						Disable ();
						GameControl.activeBooster = GameControl.BoosterType.none;
					}
				}
			}

		} else if (GameControl.activeBooster == GameControl.BoosterType.OrdersBox) {
			Enable();
		}
	}

	public void Enable(){
		collectTimer = totalTime;
		collect [0].SetActive (true);
		collect [1].SetActive (false);
	}

	public void Open(){

		if (disableBox) {
			return;
		}

		collect [0].SetActive (false);
		collect [1].SetActive (true);
	}

	public void Close(){

		if (disableBox) {
			return;
		}

		collect [0].SetActive (true);
		collect [1].SetActive (false);
	}

	public void Disable(){
		collect [0].SetActive (false);
		collect [1].SetActive (false);
	}
}
