/*
 * Builds the level start panel. Awake registers the instance as GameControl.startWindow and styles
 * every level number text. Start reads the level's status from GameControl.LevelStatus and shows
 * one of two layouts: a first-play layout using index 0 of the text arrays when the status is zero
 * or less, and a return layout using index 1 otherwise. Each layout then picks an orders panel or
 * a plant-strength panel based on GameControl.useOrders.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStartWindow : MonoBehaviour {

    /// <summary>
    /// Text arrays are indexed 0 for the first-play layout and 1 for the return layout; the plant
    /// and star image arrays hold three entries, one per stage.
    /// </summary>
    public Text[] levelNumber;
    public Text[] plantStrength;

    public Text[] mineralOrder;
    public Text[] waterOrder;
    public Text[] fertilizerOrder;
    public Image[] plantDone;
    public Image[] plantNegative;
    public Image[] starDone;
    public Image[] starNegative;

    public GameObject firstPlay;
    public GameObject noOrderPanel;
    public GameObject orderPanel;
    public Image noOrderPlant;

    public GameObject returnPlay;
    public GameObject returnNoOrderPanel;
    public GameObject returnOrderPanel;

    public GameObject aboutPlant;

    void Awake()
    {
        GameControl.startWindow = this;

        foreach (Text t in levelNumber)
        {
            t.color = GameControl.fontColor;
            t.fontSize = 48;
            Outline o = t.gameObject.AddComponent<Outline>();
            o.effectColor = GameControl.outlineColor;
            o.effectDistance = GameControl.outlineDistance;
        }
    }
    
	void Start () {
        int level = GameControl.currentLevel;
        int status = GameControl.LevelStatus(level);

        PlantSprites ps = PlantModels.plantSprite(level);
        noOrderPlant.sprite = ps.plant2();
        // Black at half alpha turns the sprite into a dark silhouette; the same tint marks the
        // plantNegative images.
        noOrderPlant.color = new Color(0f, 0f, 0f, 0.5f);

        plantDone[0].sprite = ps.plant1();
        plantDone[1].sprite = ps.plant2();
        plantDone[2].sprite = ps.plant3();

        plantNegative[0].sprite = ps.plant1();
        plantNegative[0].color = new Color(0f, 0f, 0f, 0.5f);

        plantNegative[1].sprite = ps.plant2();
        plantNegative[1].color = new Color(0f, 0f, 0f, 0.5f);

        plantNegative[2].sprite = ps.plant3();
        plantNegative[2].color = new Color(0f, 0f, 0f, 0.5f);

        if (status > 0)
        {
            returnPlay.SetActive(true);
            firstPlay.SetActive(false);

            if(aboutPlant != null)aboutPlant.SetActive(false);
            
            levelNumber[1].text = "Level " + level;
            plantStrength[1].text = GameControl.Required.ToString();

            plantStrength[1].color = GameControl.fontStrengthColor;

            // Status counts the stages reached. For status 2, plant and star images 0 and 1 show
            // as done and only plantNegative[2] stays visible; starNegative is not touched here.
            plantDone[0].enabled = status >= 1;
            plantNegative[0].enabled = !(status >= 1);
            plantDone[1].enabled = status >= 2;
            plantNegative[1].enabled = !(status >= 2);
            plantDone[2].enabled = status >= 3;
            plantNegative[2].enabled = !(status >= 3);

            starDone[0].enabled = status >= 1;
            starDone[1].enabled = status >= 2;
            starDone[2].enabled = status >= 3;

            if (GameControl.useOrders)
            {
                returnOrderPanel.SetActive(true);
                returnNoOrderPanel.SetActive(false);

                mineralOrder[1].text = GameControl.mineralsOrder.ToString();
                waterOrder[1].text = GameControl.watersOrder.ToString();
                fertilizerOrder[1].text = GameControl.fertilizersOrder.ToString();
            }
            else
            {
                returnNoOrderPanel.SetActive(true);
                returnOrderPanel.SetActive(false);
            }
        }
        else
        {
            returnPlay.SetActive(false);
            firstPlay.SetActive(true);

            levelNumber[0].text = "Level " + level;
            
            if (GameControl.useOrders)
            {
                orderPanel.SetActive(true);
                noOrderPanel.SetActive(false);

                if(aboutPlant != null)aboutPlant.SetActive(false);

                mineralOrder[0].text = GameControl.mineralsOrder.ToString();
                waterOrder[0].text = GameControl.watersOrder.ToString();
                fertilizerOrder[0].text = GameControl.fertilizersOrder.ToString();
            }
            else
            {
                orderPanel.SetActive(false);

                if (aboutPlant != null) aboutPlant.SetActive(false);
                
                noOrderPanel.SetActive(true);

                // Without orders, the first-play layout shows the required strength instead of
                // order counts.
                plantStrength[0].text = GameControl.Required.ToString();

                plantStrength[0].color = GameControl.fontStrengthColor;
            }
        }
        

    }
	
	void Update () {
	
	}
}
