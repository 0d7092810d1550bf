/*
 * Fills the end-of-level panel once GameControl marks the game ended and the level completed.
 * Awake styles the title and info texts with the shared font colour and outline. Start hides the
 * three stars and loads the current level's plant sprites into the full and shadowed slots. Each
 * frame, Update sets the plant icons, score texts and order marks. It also plays the star
 * sequence: a short delay, then one animated star at a time up to GameControl.levelQuality. It
 * stops refreshing once the last earned star is placed, and re-arms when gameEnd turns false.
 */
using UnityEngine;
using UnityEngine.UI;

	public class GameEndWindow : MonoBehaviour {
		
		public Text levelNumber, levelInfo;
		
		public Image[] plantDone, plantNegative, plantBase;

		public GameObject[] starAnim;
		public Image[] starDone, starNegative;
		public Text currentScore, targetScoreDone, targetScore;
		
		public Image failImage;
		
		public GameObject orders;
		public GameObject noOrderText;
		public OrderMark waterMark, fertilizerMark, mineralMark;
		public Text levelOrderInfo;
		
		private FadeOut fadeOut;
		
		/// <summary>
		/// stars counts stars already placed, and starsTimer times the animation of the star now
		/// playing.
		/// </summary>
		private int stars = 0;
		private float starsTimer = 0;
		
		/// <summary>
		/// While true, Update keeps refreshing the panel; it becomes false once all earned stars
		/// are placed.
		/// </summary>
		private bool update = true;
		/// <summary>
		/// Delay in seconds before the success sound and the first star. starsTime is how long each
		/// star animates before its static image is shown.
		/// </summary>
		private float warmTime = 1f;
		private float starsTime = 0.5f;
		
		/// <summary>
		/// Makes the success sound play only once, even though the branch runs every frame after
		/// the delay.
		/// </summary>
		private bool playOnce = true;
		
		void Awake(){
			
			levelNumber.color = GameControl.fontColor;
			
			// An Outline component is added on each Awake, so the text gets the shared colour,
			// effect colour and offset.
			Outline outlineComponent = levelNumber.gameObject.AddComponent<Outline>();
			outlineComponent.effectColor = GameControl.outlineColor;
			outlineComponent.effectDistance = GameControl.outlineDistance;
			
			
			levelInfo.color = GameControl.fontColor;
			outlineComponent = levelInfo.gameObject.AddComponent<Outline>();
			outlineComponent.effectColor = GameControl.outlineColor;
			outlineComponent.effectDistance = GameControl.outlineDistance;
			
			if (levelOrderInfo != null) {
			
				levelOrderInfo.color = GameControl.fontColor;
				outlineComponent = levelOrderInfo.gameObject.AddComponent<Outline>();
				outlineComponent.effectColor = GameControl.outlineColor;
				outlineComponent.effectDistance = GameControl.outlineDistance;
			
			}
			
		}
		
		
		void Start () {

			// Only the first three stars are reset here, matching the three plant slots.
			for (int i=0; i<3; i++) {
			
				starAnim[i].GetComponent<Animator>().enabled = false;
				starAnim[i].SetActive(false);
				starDone[i].enabled = false;
			}

			fadeOut = GetComponentInChildren<FadeOut>();
			
			PlantSprites plantSprite = PlantModels.plantSprite(GameControl.currentLevel);
			
			plantDone[0].sprite = plantSprite.plant1();
			plantDone[1].sprite = plantSprite.plant2();
			plantDone[2].sprite = plantSprite.plant3();
			
			plantNegative[0].sprite = plantSprite.plant1();
			// The shadowed copy uses the same sprite tinted black at half alpha, so an unearned
			// stage shows as a silhouette.
			plantNegative[0].color = new Color(0f, 0f, 0f, 0.5f);
			plantNegative[1].sprite = plantSprite.plant2();
			plantNegative[1].color = new Color(0f, 0f, 0f, 0.5f);
			plantNegative[2].sprite = plantSprite.plant3();
			plantNegative[2].color = new Color(0f, 0f, 0f, 0.5f);
		
		}
		
		
		void Update () {
			
			// The panel fills only while gameEnd is set and the level is completed; when gameEnd
			// clears, update is re-armed.
			if (GameControl.gameEnd) {
				if (update) {
					
					int i = GameControl.currentLevel;
					
					if (GameControl.levelCompleted) {
						
						levelNumber.text = GameControl.levelCompletedTitle;
						
						if (levelInfo != null) {
							
							levelInfo.text = GameControl.IsLandScape ? GameControl.levelCompletedText1 : GameControl.levelCompletedText2;
						
						}
						
						// Stage n shows fully when levelQuality is at least n, otherwise as a
						// silhouette. Example: quality 2 shows plants 1 and 2 fully and plant 3
						// shadowed.
						plantDone[0].enabled = (GameControl.levelQuality >= 1);
						plantNegative[0].enabled = !(GameControl.levelQuality >= 1);
						plantDone[1].enabled = (GameControl.levelQuality >= 2);
						plantNegative[1].enabled = !(GameControl.levelQuality >= 2);
						plantDone[2].enabled = (GameControl.levelQuality >= 3);
						plantNegative[2].enabled = !(GameControl.levelQuality >= 3);
						
						
						if (warmTime>=0) warmTime -= Time.deltaTime;
						else {
							
							if (playOnce) {
								GameControl.audioPlayer.successLevel.play();
								playOnce = false;
							}
							
							// Example with levelQuality 2: after the 1 s delay, star 0 animates
							// for about 0.5 s and then shows its static image. Star 1 does the
							// same. With stars at 2, the check 2 >= 3 fails and refreshing stops.
							if (GameControl.levelQuality >= (stars + 1)) {
								
								// A timer of zero means this star has not started, so its
								// animation and sound begin on this frame. Adding deltaTime moves
								// the timer off zero, which stops the start from repeating.
								if (starsTimer<=0) {
									starAnim[stars].SetActive(true);
									starAnim[stars].GetComponent <Animator>().enabled = true;
									GameControl.audioPlayer.starApear.play();
									starsTimer += Time.deltaTime;
								} else if (starsTimer<=starsTime) {
									starsTimer += Time.deltaTime;
								} else {
									
									Debug.Log ("Star "+stars);
									starDone[stars].enabled = true;
									stars++;
									starsTimer = 0;
								}
							
							} else {
								Debug.Log ("Over "+stars);
								update = false;
							}
						}


						
						if (failImage != null) failImage.enabled = !GameControl.levelCompleted;
						currentScore.text = GameControl.Score.ToString();
						targetScoreDone.text = GameControl.Strength.ToString();
						targetScore.text = GameControl.Required.ToString();
						
						if (GameControl.useOrders) {
						
							if (GameControl.IsLandScape) {
	
								if (levelInfo != null) {
									// In landscape, the orders text replaces the completion text
									// set earlier in this frame.
									levelInfo.text =  GameControl.ordersCompletedText;
								}

							} else {
							
								if (levelOrderInfo != null) {
									levelOrderInfo.text =  GameControl.ordersCompletedText;
								}
								
								// In portrait, the orders panel is shown and the general info text
								// is hidden to make room.
								orders.SetActive(true);

								levelInfo.gameObject.SetActive(false);
								
							}
							
							// Each mark gets the achieved count and the ordered amount for its
							// resource.
							waterMark.Set(GameControl.watersCount, GameControl.watersOrder);
							fertilizerMark.Set(GameControl.fertilizersCount, GameControl.fertilizersOrder);
							mineralMark.Set(GameControl.mineralsCount, GameControl.mineralsOrder);
						
						}
						else {

							orders.SetActive(false);
							
							if (noOrderText != null) noOrderText.SetActive(true);
						}
						
						

					}

				}
				
			
			} else update = true;
			
			

		}
		

		
	}
