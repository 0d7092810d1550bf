/*
 * On Awake, clears the game-end flag and loads plants, passing -1.
 */
using UnityEngine;

public class GamePlants : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GameControl.gameEnd = false;
		PlantModels.loadPlantsAtWorld(-1);
	}
	
	void Start () {
	
	}

	void Update(){

	}
}
