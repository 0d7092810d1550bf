/*
 * Grows the level's final plant once a result is known. Start hides the growth objects and caches
 * four sprites from PlantModels for GameControl.currentLevel: index 0 is the failed plant and 1 to
 * 3 are the ranks. Start also sets full size to two or three times the phase-two scale, depending
 * on orientation. DoFinalPlant picks the sprite, shows phase one and starts the countdown that
 * Update runs down.
 */
using UnityEngine;

public class FinalPlant : MonoBehaviour {
	public float sprutTime = 0.82f;
	public float growthTime = 1.523f;
	public float finalGrowthPercentage = .3f;
	public GameObject finalPlant;
	public GameObject PlantGrowPhase1;
	public GameObject PlantGrowPhase2;
	public GameObject PlantGrass;
	public Sprite badPlant;
	public Sprite rank1Plant;
	public Sprite rank2Plant;
	public Sprite rank3Plant;
	public Sprite plantCover;
	public Sprite plantCoverWeak;
	float growthTimer;
	int rank;

	Sprite[] rankPlantSkin;
	Vector3 finalScale;
	SpriteRenderer render;
	Vector3 original;
	bool isFail;
	void Awake(){
		
	}
	// Use this for initialization
	void Start () {
		if(PlantGrowPhase1 != null)
			PlantGrowPhase1.SetActive(false);
		if(PlantGrowPhase2 != null)
			PlantGrowPhase2.SetActive(false);
		if(finalPlant != null)
			finalPlant.SetActive(false);
		rankPlantSkin = new Sprite[4];
		if(PlantModels.plantSprite(GameControl.currentLevel) != null){
			rankPlantSkin[0] = PlantModels.plantSprite(GameControl.currentLevel).plantFail();
			rankPlantSkin[1] = PlantModels.plantSprite(GameControl.currentLevel).plant1();
			rankPlantSkin[2] = PlantModels.plantSprite(GameControl.currentLevel).plant2();
			rankPlantSkin[3] = PlantModels.plantSprite(GameControl.currentLevel).plant3();
		}
		if(GameControl.IsLandScape){

			finalScale =2f*PlantGrowPhase2.transform.localScale;
		} else{
			finalScale =3f*PlantGrowPhase2.transform.localScale;
		}
		growthTimer =0f;
		PlantGrass.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (growthTimer > 0f) {
			growthTimer -= Time.deltaTime;
			float perc = Mathf.Max(growthTimer, 0f)/growthTime;
			// Phase two starts once sprutTime has passed. With the defaults that is when less than
			// 0.703 s remain, so the plant appears at about 54% of full size and scales linearly
			// to 100% at zero, or 140% on failure.
			if(growthTimer < growthTime - sprutTime){
				PlantGrowPhase1.SetActive(false);
				PlantGrowPhase2.SetActive(true);
				float fail = isFail ? 1.4f : 1f;
				PlantGrowPhase2.transform.localScale = fail*(1f-perc)*finalScale;
				Vector3 pos =   PlantGrowPhase2.transform.position;

				PlantGrowPhase2.transform.position	 = pos;

										



			}

			if(growthTimer <= 0f){
				growthTimer = 0f;
			}
		}
	}
	
	/// <summary>
	/// Needs Start to have run, because rankPlantSkin is created there; quality must be 0 to 3 to
	/// index it.
	/// </summary>
	public void DoFinalPlant(int quality, bool fail){
		if(finalPlant != null){
			isFail = fail;
			int plant = isFail?0:quality;
			finalPlant.SetActive(true);
			PlantGrowPhase1.SetActive(true);
			PlantGrowPhase2.SetActive(false);
			render = PlantGrowPhase2.GetComponent<SpriteRenderer>();
			render.sprite = rankPlantSkin[plant];
			original = PlantGrowPhase2.transform.position;
			growthTimer = growthTime;
		}
	}
}
