/*
 * Sale window for one booster type. Open fills the image slots, the explanation and three amount
 * and price pairs from GameControl tables, then shows itself. BuyBooster charges the account and
 * grants the amount, or opens the leaves shop when the charge fails.
 */
using UnityEngine;
using UnityEngine.UI;


public class BoostersWindow : MonoBehaviour {

	public Text explanation;
	public Text price3x;
	public Text multiplier3x;
	public Text price6x;
	public Text multiplier6x;
	public Text price9x;
	public Text multiplier9x;
	public Sprite[] boosterImages;
	public Image[] imagePlaces;

	Bounce bounce;
	int currentBooster = 0;
	
	// Use this for initialization
	void Start () {
		bounce = GetComponent<Bounce>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// booster is an id that starts at 1, and a locked booster (negative count) never opens the
	/// window.
	/// </summary>
	public void Open(int booster){
		if (GameControl.Booster (GameControl.BoosterGetType (booster)) < 0) {
			return;
		}
		Debug.Log ("Open " +booster);
		// Start only runs once the object has been active, so Bounce is fetched here when Open is
		// called first.
		if (bounce == null) {
			bounce = GetComponent<Bounce>();
		}
		foreach(Image img in imagePlaces){
			img.sprite = boosterImages[booster-1];
		}
		currentBooster = booster;
		explanation.text = ExplanationOfBoosters();
		price3x.text = PriceOfBoosters(3)+"";
		price6x.text = PriceOfBoosters(6)+"";
		price9x.text = PriceOfBoosters(9)+"";
		multiplier3x.text = MultiplierOfBoosters(3)+"x";
		multiplier6x.text = MultiplierOfBoosters(6)+"x";
		multiplier9x.text = MultiplierOfBoosters(9)+"x";
		gameObject.SetActive (true);
	}

	public string ExplanationOfBoosters(){
		return GameControl.boosterExplanations [currentBooster - 1];
	}

	/// <summary>
	/// Each boosterBuying row holds amount and price pairs: indexes 0 and 1 for 3, 2 and 3 for 6, 4
	/// and 5 for 9. Any other size gives 0.
	/// </summary>
	public int MultiplierOfBoosters(int qtd){
		switch (qtd) {
		case 3:
			return GameControl.boosterBuying [currentBooster - 1] [0];			
		case 6:
			return GameControl.boosterBuying [currentBooster - 1] [2];
		case 9:
			return GameControl.boosterBuying [currentBooster - 1] [4];			
		default: 
			return 0;
		}
	}

	public int PriceOfBoosters(int qtd){
		switch (qtd) {
		case 3:
			return GameControl.boosterBuying [currentBooster - 1] [1];			
		case 6:
			return GameControl.boosterBuying [currentBooster - 1] [3];
		case 9:
			return GameControl.boosterBuying [currentBooster - 1] [5];			
		default: 
			return 0;
		}
	}

	public void BuyBooster(int amount){
	
		if (amount > 0) {
			int price = PriceOfBoosters(amount);
			// A price of 0 also covers unsupported amounts, which end the purchase here.
			if(price <= 0)
				return;

			// On a successful charge, the count granted is the table amount for that size.
			if(Account.Charge (price)){
				GameControl.BoosterType type = GameControl.BoosterGetType(currentBooster);
				GameControl.BoosterAdd (type, MultiplierOfBoosters(amount));
				GameControl.trackLevelInfo ( GameControl.EventType.BuyBooster , "Booster "+type);

				GameControl.thanksMessage.Open();
				if (bounce == null) {
						bounce = GetComponent<Bounce>();
				}

				bounce.Close();

				
				
			}else{
				GameControl.internalStore.gameObject.SetActive (true);
				GameControl.internalStore.OpenLeavesShop();
			}
		}
	}
}
