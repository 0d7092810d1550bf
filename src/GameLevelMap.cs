/*
 * Picks the level map background for the current level from PlantModels.worlds.worldFace.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLevelMap : MonoBehaviour
{
    private Image background;
    
	void Start ()
    {
        background = GetComponent<Image>();
        int level = GameControl.currentLevel;
        int world = (level - 1) / 13;
        int levelNow = (level - 1) % 13 + 1;
        // Levels come in blocks of 13. For level 20, levelNow is 7 and worldNow is 7 / 4 = 1;
        // positions 1 to 3 use face 0 and 12 to 13 use face 3.
        int worldNow = levelNow / 4;

        background.sprite = PlantModels.worlds.worldFace[worldNow]; 
    }
	
	void Update () {
	
	}
}
