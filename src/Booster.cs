/*
 * Drives one booster button. Each frame it reads the booster's count from GameControl and shows it
 * as a number and one of three sprites, and it greys the button when the count is negative. A
 * click does one of three things: it spends one booster through DoBooster, it opens the
 * BoostersWindow sale for an empty booster, or, when a booster is already armed, it cancels that
 * booster and refunds it. Booster ids from GameControl.BoosterGetId start at 1, so they index the
 * grey sprites as id - 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class Booster : MonoBehaviour {

	public GameControl.BoosterType boosterType;
	
	public Sprite boosterActive;
	public Sprite boosterInactive;
	public Sprite boosterEmpty;
	public Text boosterText;
	public Image boosterImage;
	
	public BoostersWindow sell;
	
	GameManager gm;
	Button bt;
	Image btImage;
	Sprite[] boosterGrey;
	Sprite boosterOriginal;
	BackgroundToGray grayBack;

	bool startUse = false;
	private Color fakeNonInteractableColor = new Color(1f, 1f, 1f, 1f);
	private Color fakeInteractableColor = new Color(1f, 1f, 1f, 1f);

	void Awake(){
		bt = GetComponent<Button> ();
		// The image gets its own Button that shares the same onClick event, so a click on the
		// image runs the same listeners as the main button.
		Button bt2 = boosterImage.gameObject.AddComponent<Button>();
		bt2.onClick = bt.onClick;
	}

	// Use this for initialization
	void Start () {
		GameObject ir = GameObject.Find("ImageRepository");		
		ImageRepository irComp = ir.GetComponent<ImageRepository>();
		boosterGrey = irComp.boosterGreyImages;

		GameManager manager = JMFUtils.gm;
		btImage = GetComponent<Image>();
		boosterOriginal = btImage.sprite;
		grayBack = transform.parent.GetComponentInChildren<BackgroundToGray>();
		// A negative count marks the booster as unavailable, and a count of zero or more marks it
		// as usable.
		FakeInteractable (GameControl.Booster (boosterType) >= 0);
		
		if (boosterText != null) {
			boosterText.fontSize = 32;
			boosterText.text = ""+ GameControl.Booster (boosterType);
			boosterText.enabled = (GameControl.Booster (boosterType) > 0);
			// The sprite is chosen by count: above 0 gives active, exactly 0 gives empty, below 0
			// gives inactive.
			if (boosterImage != null)
				boosterImage.sprite = (GameControl.Booster (boosterType) > 0 ? boosterActive : (GameControl.Booster (boosterType) == 0 ? boosterEmpty : boosterInactive));
		}
	}
	
	// Update is called once per frame
	void Update () {
		FakeInteractable (GameControl.Booster (boosterType) >= 0);
		if (boosterImage != null)
			boosterImage.sprite = (GameControl.Booster (boosterType) > 0 ? boosterActive : (GameControl.Booster (boosterType) == 0 ? boosterEmpty : boosterInactive));
		boosterText.enabled = (GameControl.Booster (boosterType) > 0);
		boosterText.text = ""+ GameControl.Booster (boosterType);
		// startUse is set when DoBooster arms a booster. Once GameControl clears activeBooster the
		// use is over, and a running booster tutorial moves on one step.
		if (startUse && GameControl.activeBooster == GameControl.BoosterType.none) {
			startUse = false;
			if(GameControl.guideBoosters != null && GameControl.guideBoosters.IsBoosterLevel)
				GameControl.guideBoosters.Next();
		}
	}
	
	public void UseBooster(){
		int boosterStatus = GameControl.Booster (boosterType);
		Debug.Log (boosterType + "="+boosterStatus);
		if (GameControl.activeBooster == GameControl.BoosterType.none) {
			if(boosterStatus > 0){
				// The orders box is refused while there are no active products, before anything is
				// spent.
				if(boosterType == GameControl.BoosterType.OrdersBox && GameControl.numberOfActiveProducts <= 0)
					return;

				DoBooster();			
				GameControl.Booster(boosterType, boosterStatus-1);
				
				if (boosterText != null) {
					boosterText.text = ""+ GameControl.Booster (boosterType);
					boosterText.enabled = (GameControl.Booster (boosterType) > 0);
					boosterImage.sprite = (GameControl.Booster (boosterType) > 0 ? boosterActive : (GameControl.Booster (boosterType) == 0 ? boosterEmpty : boosterInactive));
				}
			}else if(GameControl.Booster (boosterType) >= 0){
				sell.Open (GameControl.BoosterGetId(boosterType));
			}
			FakeInteractable (GameControl.Booster (boosterType) >= 0);
		} else {
			// Any click while a booster is armed cancels it. The armed booster gets its one back,
			// its piece is hidden and the rack selection is reset to (-1,-1).
			GameControl.Booster (GameControl.activeBooster, GameControl.Booster (GameControl.activeBooster)+1);
			if (boosterText != null) {
				boosterText.enabled = (GameControl.Booster (GameControl.activeBooster) > 0);
				boosterImage.sprite = (GameControl.Booster (GameControl.activeBooster) > 0 ? boosterActive : (GameControl.Booster (GameControl.activeBooster) == 0 ? boosterEmpty : boosterInactive));
			}
			GameControl.HideBoosterPiece();
			GameControl.activeBooster = GameControl.BoosterType.none;
			GameControl.activeRackPiece = new BoardPosition(-1,-1);
		}
	}
	
	public void DoBooster(){
		// Nothing is armed while a rack piece is selected, which is when x is 0 or more.
		if(GameControl.activeRackPiece.x >= 0) return;

		// Keys, pickaxe and rack arm the booster and show its piece with this button's sprite, and
		// they show a tip outside guide and booster tutorial levels. The orders box only arms.
		// Extra moves take effect at once and arm nothing. Training programs do nothing.
		switch(boosterType){
		case GameControl.BoosterType.Keys:
			Debug.Log (boosterType);
			GameControl.HideBoosterPiece();
			GameControl.activeBooster = GameControl.BoosterType.Keys;
			GameControl.ShowBoosterPiece (btImage.sprite, 30f);
			if(GameControl.amy != null && !GameControl.guide.IsGuideLevel && !GameControl.guideBoosters.IsBoosterLevel)
				GameControl.amy.ShowTip(GameControl.amyKeyTip);
			break;
		case GameControl.BoosterType.Pickaxe:
			Debug.Log (boosterType);
			GameControl.HideBoosterPiece();
			GameControl.activeBooster = GameControl.BoosterType.Pickaxe;
			GameControl.ShowBoosterPiece (btImage.sprite, 0f);
			if(GameControl.amy != null && !GameControl.guide.IsGuideLevel && !GameControl.guideBoosters.IsBoosterLevel)
				GameControl.amy.ShowTip(GameControl.amyPickaxeTip);
			break;
		case GameControl.BoosterType.Rack:
			Debug.Log (boosterType);
			GameControl.HideBoosterPiece();
			GameControl.activeBooster = GameControl.BoosterType.Rack;
			GameControl.ShowBoosterPiece (btImage.sprite, 210f);
			if(GameControl.amy != null && !GameControl.guide.IsGuideLevel && !GameControl.guideBoosters.IsBoosterLevel)
				GameControl.amy.ShowTip(GameControl.amyRakeTip);
			break;
		case GameControl.BoosterType.OrdersBox:
			Debug.Log (boosterType);
			GameControl.HideBoosterPiece();
			GameControl.activeBooster = GameControl.BoosterType.OrdersBox;
			break;
		case GameControl.BoosterType.Extra3Moves:
			Debug.Log (boosterType);
			GameControl.MovesLimit += 3;
			break;
		case GameControl.BoosterType.Extra5Moves:
			Debug.Log (boosterType);
			GameControl.MovesLimit += 5;
			break;
		case GameControl.BoosterType.TrainingProgram:
			break;
		case GameControl.BoosterType.TrainingProgramAdvanced:
			break;
		}
		// Only boosters left armed set startUse, which lets Update tell when their use has ended.
		startUse = (GameControl.activeBooster != GameControl.BoosterType.none);
	}


	/// <summary>
	/// Both branches only change the button's look, not whether it can be clicked. The grey sprite
	/// is swapped in only when the repository supplied grey images.
	/// </summary>
	void FakeInteractable(bool status){
		if (status) {
			btImage.color = fakeInteractableColor;
			if(grayBack != null)
			    grayBack.SetColor();
			if(boosterGrey.Length > 0)
				btImage.sprite = boosterOriginal;

		} else {
			btImage.color = fakeNonInteractableColor;
			if(grayBack != null)
			    grayBack.SetGrey();
			if(boosterGrey.Length > 0)
				btImage.sprite = boosterGrey[GameControl.BoosterGetId(boosterType)-1];
		}
	}
}
