/*
 * Drives one level-select button on the map. Awake derives the global level number from the
 * parent's "(n)" name, records the button's map position in World's per-level arrays, and hides
 * buttons for worlds beyond the total. Start picks the star sprite and plant stage from the saved
 * level status. LoadLevel enters gameplay, or opens the shop when no seeds remain. When the player
 * has just improved the current level, DoFinalPlant starts a fade-and-grow animation; Update plays
 * it after a short delay and re-enables map dragging when it ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour
{
	public string levelSceneName = "LevelGameplay";
	public float buttonPosition;
	public float parentPosition;
	public float buttonPositionY;
	public int level;
	public Image levelImage;
	public Sprite LevelEnable;
	public Sprite LevelDisable;
	public Sprite Level1Star;
	public Sprite Level2Stars;
	public Sprite Level3Stars;
	public Image plantImage;
	public Image plantGrass;
	public int levelStatus;

	private Button levelButton;
	private Text levelText;
	private ShopSelector shop;
	private Vector3 start;

	private float growthTimer;
	private float growthTime = 1.5f;
	private float finalGrowthPercentage = 0.2f;
	private float finalAnimTimer;
	private float finalAnimDelay = 0.5f;

	private Vector3 original;
	private Vector3 finalScale;
	private GameObject finalAnim;
	private SpriteRenderer render;

	void Awake ()
	{
		// The first Text found among the children is taken as the level number label.
		levelText = gameObject.GetComponentInChildren<Text> ();
		GameObject selector = GameObject.Find ("Selector");
		shop = selector.GetComponent<ShopSelector> ();

		Image[] images = GetComponentsInChildren<Image> ();
		foreach (Image image in images) {
			// If no child is named "Grass", plantGrass keeps its inspector value, which the next
			// line then uses.
			if (image.gameObject.name == "Grass") {
				plantGrass = image;
			}
		}
		plantGrass.transform.localScale = 0.8f * Vector3.one;

		string name = gameObject.transform.parent.name;
		// A parent named "World (2)" gives the digits between the parentheses, so world 2; a name
		// without both parentheses makes int.Parse fail.
		int idStart = name.IndexOf ('(') + 1;
		int idLength = name.IndexOf (')') - idStart;
		int world = int.Parse (name.Substring (idStart, idLength));
		if (world > WorldSets.totalWorlds) {
			gameObject.SetActive (false);
			return;
		}
		// Each world holds 13 levels: button level 4 in world 2 becomes level 4 + 13 = 17.
		level += 13 * (world - 1);

		RectTransform self = gameObject.GetComponent <RectTransform> ();
		RectTransform parentRect = gameObject.transform.parent.GetComponent<RectTransform> ();
		parentPosition = self.position.x;
		// The sign is flipped: a button at local x 100 inside a parent at local x 200 stores -300.
		buttonPosition = -self.localPosition.x - parentRect.localPosition.x;
		World.levelPosition [level] = buttonPosition;
		buttonPositionY = self.localPosition.y + parentRect.localPosition.y;
		World.levelButtonHight [level] = buttonPositionY;

		finalAnim = GameObject.Find ("FinalAnimation");

		// Only the current level's button hides the animation sprite and caches render here;
		// DoFinalPlant reads render before doFinalPlantAnim would look it up.
		if (GameControl.currentLevel == level) {
			render = finalAnim.GetComponentInChildren<SpriteRenderer> ();
			render.gameObject.SetActive (false);
		}
	}

	void Start ()
	{
		// DoFinalPlant overwrites finalScale with the plant's own scale.
		finalScale = 2.0f * plantImage.transform.localScale;
		growthTimer = 0.0f;

		// Levels 1-9 use size 100, 10-99 use 90, and 100 and up use 70.
		levelText.fontSize = ((level <= 9)? 100: ((level <= 99)? 90: 70));
		levelText.text = level.ToString ();
		levelStatus = GameControl.LevelStatus (level);
		levelButton = GetComponentInChildren<Button> ();
		// A status of -1 locks the button; 0 is unlocked but unplayed, and 1 to 3 are star counts
		// that also choose the plant stage.
		levelButton.interactable = levelStatus >= 0;
		plantImage.raycastTarget = false;
		plantGrass.raycastTarget = false;
		plantGrass.enabled = false;
		switch (levelStatus) {
		case -1:
			levelImage.sprite = LevelDisable;
			// An alpha of 0 hides the plant for locked and unplayed levels.
			plantImage.color = new Color (0.0f, 0.0f, 0.0f, 0);
			plantGrass.enabled = false;
			break;
		case 0:
			levelImage.sprite = LevelEnable;
			plantImage.color = new Color (0.0f, 0.0f, 0.0f, 0);
			plantGrass.enabled = false;
			// WorldSets sprites win when loaded; only the PlantModels fallback is null-checked.
			if (WorldSets.loaded) {
				plantImage.sprite = WorldSets.plantSprite (level).plant1 ();
			} else if (PlantModels.plantSprite (level) != null) {
				plantImage.sprite = PlantModels.plantSprite (level).plant1 ();
			}
			break;
		case 1:
			levelImage.sprite = Level1Star;
			plantImage.color = new Color (1.0f, 1.0f, 1.0f, 1);
			plantGrass.enabled = false;
			if (WorldSets.loaded) {
				plantImage.sprite = WorldSets.plantSprite (level).plant1 ();
			} else if (PlantModels.plantSprite (level) != null) {
				plantImage.sprite = PlantModels.plantSprite (level).plant1 ();
			}
			break;
		case 2:
			levelImage.sprite = Level2Stars;
			plantImage.color = new Color (1.0f, 1.0f, 1.0f, 1);
			plantGrass.enabled = false;
			if (WorldSets.loaded) {
				plantImage.sprite = WorldSets.plantSprite (level).plant2 ();
			} else if (PlantModels.plantSprite (level) != null) {
				plantImage.sprite = PlantModels.plantSprite (level).plant2 ();
			}
			break;
		case 3:
			levelImage.sprite = Level3Stars;
			plantImage.color = new Color (1.0f, 1.0f, 1.0f, 1);
			plantGrass.enabled = false;
			if (WorldSets.loaded) {
				plantImage.sprite = WorldSets.plantSprite (level).plant3 ();
			} else if (PlantModels.plantSprite (level) != null) {
				plantImage.sprite = PlantModels.plantSprite (level).plant3 ();
			}
			break;
		}
		AdjustPlantPivot ();

		// Update clears levelQualityIncreased when the animation ends, so the animation plays once
		// per improvement.
		if (GameControl.currentLevel == level && GameControl.levelQualityIncreased) {
			DoFinalPlant ();
		}

	}

	public void LoadLevel ()
	{
		// While the map plays its animation-only pass, taps on level buttons do nothing.
		if (GameControl.levelMapAnimationOnly) {
			return;
		}
		if (SackOfSeeds.Current () <= 0) {
			shop.OpenShop ();
			return;
		}
		// Map dragging stays disabled until Update re-enables it after a final-plant animation.
		GameControl.disableMapDrag = true;
		GameControl.currentLevel = level;
		SceneManager.UnloadScene (GameControl.levelmapScene);
		Resources.UnloadUnusedAssets ();
		SceneManager.LoadScene (GameControl.gameplayScene);
	}
	/// <summary>
	/// Shifts the plant sideways so the sprite pivot lands on the rect centre, then lowers it by
	/// 10% of the rect height. With a pivot at x 30 in a sprite 100 wide, dx is 0.3 and the plant
	/// moves right by 0.2 of its width. The shift adds to the current position on each call.
	/// </summary>
	void AdjustPlantPivot ()
	{
		if (plantImage != null && plantImage.sprite != null) {
			float dx = plantImage.sprite.pivot.x / plantImage.sprite.rect.width;
			float dy = plantImage.sprite.pivot.y / plantImage.sprite.rect.height;
			RectTransform rect = plantImage.GetComponent<RectTransform> ();
			Vector3 anchoredPosition3D = rect.anchoredPosition3D;
			anchoredPosition3D.x += (0.5f - dx) * rect.sizeDelta.x;
			anchoredPosition3D.y -= 0.1f * rect.sizeDelta.y;
			rect.anchoredPosition3D = anchoredPosition3D;
		}
	}
	void Update ()
	{
		// A nonzero timer means the animation is pending or running. While positive it counts down
		// the delay; once negative the growth phase runs; at the end it is set back to exactly
		// zero, which stops all work here.
		if (finalAnimTimer > 0.0f || finalAnimTimer < 0.0f) {
			finalAnimTimer -= Time.deltaTime;
			if (finalAnimTimer < 0.0f) {
				if (growthTimer > 0.0f) {
					growthTimer -= Time.deltaTime;
					// The percentage falls from 1 to 0 while the alpha rises from 0 to 1. Scale
					// and height change only in the last 20%: at a percentage of 0.1 the plant is
					// at 0.9 of finalScale and sits 0.1 of the sprite height below its original y.
					float percentage = growthTimer / growthTime;

					plantImage.color = new Color (1.0f, 1.0f, 1.0f, 1.0f - percentage);
					if (percentage < finalGrowthPercentage) {
						plantImage.transform.localScale = (1.0f - percentage) * finalScale;

						Vector3 pos = plantImage.transform.position;
						pos.y = original.y - percentage * render.bounds.size.y;
						plantImage.transform.position = pos;
					}

					// On finish the plant is restored to full opacity, both timers stop, map
					// dragging returns and the improvement flag is cleared.
					if (growthTimer <= 0.0f) {
						plantImage.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
						growthTimer = 0.0f;
						finalAnimTimer = 0.0f;
						GameControl.disableMapDrag = false;
						GameControl.levelQualityIncreased = false;
					}
				}	
			}
		}
	}

	public void DoFinalPlant ()
	{
		if (GameControl.currentLevel == level) {
			// Reparents the shared animation object under this button's MapMovement ancestor.
			finalAnim.transform.parent
				= gameObject.GetComponentInParent<MapMovement> ().transform;
			plantImage.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			// finalScale takes the plant's current scale, which is the target Update grows back
			// to.
			finalScale = plantImage.transform.localScale;
			plantImage.transform.localScale = (1.0f - finalGrowthPercentage) * Vector3.one;

			int quality = GameControl.levelQuality;

			original = plantImage.transform.position;
			Vector3 pos = plantImage.transform.position;
			// The plant starts 20% of the animation sprite's height below its resting position,
			// and Update raises it back.
			pos.y = original.y - finalGrowthPercentage * render.bounds.size.y;
			plantImage.transform.position = pos;
			growthTimer = growthTime;
			finalAnimTimer = finalAnimDelay;

			doFinalPlantAnim ();
		}
	}
	public void doFinalPlantAnim(bool isBlack = false)
	{
		// Places the animation 0.7 units left of the plant at local z -3.
		finalAnim.transform.position = plantImage.transform.position + 0.7f * Vector3.left;
		Vector3 localpos = finalAnim.transform.localPosition;
		localpos.z = -3.0f;
		finalAnim.transform.localPosition = localpos;
		if (render == null) {
			render = finalAnim.GetComponentInChildren<SpriteRenderer> ();
		}
		render.gameObject.SetActive (true);
		// Only true tints the sprite black; false leaves its current colour.
		if (isBlack) {
			render.color = Color.black;
		}
	}
}
