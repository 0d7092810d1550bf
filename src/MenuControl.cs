/*
 * Switches between logo, menu and level map screens. Awake sets up shared game state, orientation
 * mode and a start-screen analytics event. A logo start then moves to the menu after logoTime
 * seconds. Each switch hides every screen object first and then shows the one named by
 * GameControl.currentScreen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Controls screen states and menu buttons.
/// </summary>
public class MenuControl : MonoBehaviour {

	public GameObject screenLogo;
	public GameObject screenMenu;
	public GameObject screenLevelMap;
	public GameObject crossWindow;
	
	public float logoTime = 3.0f;
	float logoTimer;

    private static Dictionary<string, int> ep;

	void Awake()
	{
        GameControl.totalLevels = GameControl.levels.CountLevels();
        Debug.Log("totalLevels" + GameControl.totalLevels);

        if (GameControl.currentLevel <= 0)
        {
            // A level number of 0 or below is replaced with GameControl.NextLevel().
            GameControl.currentLevel = GameControl.NextLevel();
        }
        
		GameControl.SetPlayerPrefs(GameControl.totalLevels);

		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		// Long side over short side, e.g. 1920x1080 gives 1.78 in either orientation.
		float screenRatio = (screenWidth > screenHeight)? screenWidth/screenHeight : screenHeight/screenWidth;
		float middleRatio = (GameControl.iPhoneRatio + GameControl.iPadRatio)/2.0f;
		
		if (!GameControl.lockOrientation)
		{
			// Screens at least as elongated as the midpoint of the two reference ratios use iPhone
			// mode, unless orientation is locked.
			GameControl.isIphoneMode = (screenRatio >= middleRatio);
		}
		

		Account.Init();

		SackOfSeeds.Init();
		Boosters.Init();

		World.Init();
		Timers.Init();
		Timers.updateGlobalTimer();


        //Test stats
        
        bool isLocked = !World.IsOpen(World.LevelToWorld());

         
        Debug.Log("Current level " + GameControl.currentLevel);
        Debug.Log("Current World? " + World.LevelToWorld());

        Debug.Log("Is Locked? " + isLocked);


        Dictionary<string, object> parameters = new Dictionary<string, object>();
   
        parameters["Level"] = GameControl.currentLevel;
       
        // World numbers are reported counting from 1.
        parameters["Current World"] =  World.LevelToWorld()+1;
        parameters["Orientation"] =  (GameControl.IsLandScape) ? "LandScape" : "Portrait";
        GameControl.trackLevelInfo(GameControl.EventType.StartScreen,parameters,0);

	}
	
	// Use this for initialization
	void Start () 
	{
		// Called with no argument, so it reapplies the screen already stored in
		// GameControl.currentScreen.
		ChangeScreenState();
		
		GameControl.Init();
		
		//Start at Logo
		if (GameControl.currentScreen == "Logo")
		{
			GameControl.Init();
			
			// The countdown is armed only for a logo start; otherwise Update does nothing.
			logoTimer = logoTime;
		}
		
		//Start store interface data
		GameControl.shop.Init();
		GameControl.audioPlayer.stopBG();
	}
	
	// Update is called once per frame
	void Update () 
	{
		//move from logo to menu
		if (logoTimer > 0)
		{
			logoTimer -= Time.deltaTime;
			
			if (logoTimer <= 0f)
			{
				logoTimer = 0f;
				
				ChangeScreenState("Menu");
			}
		}
	}
	
	/// <summary>
	/// Change the screen to this state
	/// </summary>
	public void ChangeScreenState(string scene = "")
	{
		// An empty string keeps the current screen and only refreshes which object is visible.
		if (scene != string.Empty)
		{
			GameControl.currentScreen = scene;
		} 
		
		if (screenLogo != null)
		{
			screenLogo.SetActive(false);
		}
		
		if (screenMenu != null)
		{
			screenMenu.SetActive(false);
		}

		if (screenLevelMap != null)
		{
			screenLevelMap.SetActive(false);
		}
		
		if (crossWindow != null)
		{
			crossWindow.SetActive(false);
		}
		
		// An unknown screen name leaves every screen hidden.
		switch (GameControl.currentScreen)
		{
		//logo
			case "Logo":

				if (screenLogo != null)
				{
					screenLogo.SetActive(true);
				}

				break;
		
		//menu
			case "Menu":
				
				if (screenMenu != null)
				{
					screenMenu.SetActive(true);
				}

				break;
		
		//levelmap
			case "LevelMap":
				
				if (screenLevelMap != null)
				{
					screenLevelMap.SetActive(true);
				}
				else
				{
					// No level map in this scene: the menu stays visible while the level map scene
					// loads.
					if (screenMenu != null) screenMenu.SetActive(true);
					
					UnityEngine.SceneManagement.SceneManager.LoadScene(GameControl.levelmapScene);
				}

				break;
		}
	}
}
