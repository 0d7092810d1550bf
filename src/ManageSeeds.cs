/*
 * Handles seed and currency actions on the end-of-level screens. BuyPlayOn charges the Account for
 * extra moves. ReplantSeed takes at most one seed until GameControl.replanted is reset. Navigation
 * is then handed to a LoadLevelButton or LoadSceneButton on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManageSeeds : MonoBehaviour
{
	LoadLevelButton levelButton;
	LoadSceneButton sceneButton;

	void Start ()
	{
		levelButton = GetComponent<LoadLevelButton> ();
		sceneButton = GetComponent<LoadSceneButton> ();
		GameControl.replanted = false;
	}
	void Update ()
	{
	}

	public void ChargeAmount (int value)
	{
		Account.Charge (value);
	}

	public void BuyPlayOn ()
	{
		int price = GameControl.PricePlayOn;
		// If the charge fails, the in-game leaves shop opens instead of granting the moves.
		if (Account.Charge (price)) {
			GameControl.replanted = false;
			JMFUtils.gm.PlayOn (GameControl.PlayOnMoves);
		} else {
			GameControl.internalStore.gameObject.SetActive (true);
			GameControl.internalStore.OpenLeavesShop ();
		}
	}

	public void ReplantSeed ()
	{
		// The replanted flag makes repeated taps take only one seed; Start and a successful
		// play-on reset it.
		if (!GameControl.replanted) {
			SackOfSeeds.Get (1);
			GameControl.replanted = true;
		}
		GameControl.trackLevelInfo (GameControl.EventType.LostSeed, string.Empty);
		GameControl.trackLevelMoves (GameControl.EventType.LostSeed.ToString ());

		// When the sack is empty after taking a seed, the shop opens and no scene is loaded.
		if (SackOfSeeds.AmountOfSeeds == 0) {
			GameControl.shopSelector.OpenShop ();
			return;
		} else {
			if (gameObject.GetComponentInParent<QuitGame> () != null) { 
				GameControl.trackLevelInfo (GameControl.EventType.QuitGame, string.Empty);
			}
			LoadScene ();
		}
	}

	public void OneSeedLost (int value)
	{
		SackOfSeeds.Get (value);
		GameControl.trackLevelInfo (GameControl.EventType.LostSeed, string.Empty);
		GameControl.trackLevelMoves (GameControl.EventType.LostSeed.ToString ());
		LoadScene ();
	}

	private void LoadScene ()
	{
		// If both button components are present, the LoadLevelButton is used.
		if (levelButton != null) {
			levelButton.LoadScene ();
		} else if (sceneButton != null) {
			sceneButton.LoadScene ();
		}
	}
}
