/*
 * Sets up global game state in the first scene and keeps landscape and portrait objects in step
 * with the device. Awake applies inspector overrides when forceGameplayState is on, stores the
 * screen ratio and sets the orientation defaults. It then calls GameControl's scene-name, A/B test
 * and level map setup, in that order. In Start, and in the frame where logoTime runs out,
 * GameControl.startScene is loaded and the object sets are toggled. Update also follows device
 * rotation unless the orientation is locked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Orientation : MonoBehaviour {
    private float logoTime;
    public bool forceLandscape = true;

    [Header("MUST BE FALSE FOR PRODUCTION BUILD")]
    [Tooltip("Set this true to change and force any game condition. For a real build for players need to be off/false")]
    public bool forceGameplayState = false;

    [Header("If forceGameplayState is True")]
    [Header("FORCE GAMEPLAY CONDITIONS.")]
    public int fakeLevelsCompleted = 0;
    public bool zeroLeavesAccount;
    public bool enableTestMenu;
    public bool fakeInAppPurchase;
    public bool deletePayerPrefsOnRun;
    /// <summary>
    /// Clamped to levels 1 through 130 before it is applied.
    /// </summary>
    public int StartAtLevel = 1;
    public bool OpenAllWorlds;
    public int OpenWorldsUntil;
    public bool ForceAllPlants;
    /// <summary>
    /// Applied only when above 0 and clamped to at most 3, so values 1 to 3 take effect.
    /// </summary>
    public int ForcePlantsLevel = 1;
    public int ForcePlantsUntil;




    public DeviceOrientation useFixOrientation;
    public GameObject[] landscapeObjects;
    public GameObject[] portraitObjects;

    private void Awake()
    {

        GameControl.ilegitMoveExplosion = true;
        // FORCE GAMEPLAY SETTINGS
        forceGameplayState = false;

        if (forceGameplayState)
        {
            if (zeroLeavesAccount)
                Account.Zero();
            if (deletePayerPrefsOnRun)
                PlayerPrefs.DeleteAll();
            if (fakeLevelsCompleted > 0)
                GameControl.FakeLevels(fakeLevelsCompleted);

            GameControl.EnableTestMenu = enableTestMenu;
            GameControl.fakeInAppPurchase = fakeInAppPurchase;
            if (StartAtLevel > 0)
                GameControl.currentLevel = Mathf.Clamp(StartAtLevel, 1, 130);

            GameControl.OpenAllWorlds = OpenAllWorlds;
            GameControl.ForceAllPlants = ForceAllPlants;
            if (ForcePlantsLevel > 0)
                GameControl.ForcePlantsLevel = Mathf.Clamp(ForcePlantsLevel, 0, 3);
            if (OpenWorldsUntil > 0)
                GameControl.OpenWorldsUntil = OpenWorldsUntil;
            if (ForcePlantsUntil > 0)
                GameControl.ForcePlantsUntil = ForcePlantsUntil;
        }

        float w = Screen.width;
        float h = Screen.height;
        // Height over width: a 1080 by 1920 portrait screen gives about 1.78.
        GameControl.ratio = h / w;

        GameControl.isIphoneMode = true;
        GameControl.fixedOrientation = true;

        GameControl.deviceOrientation = DeviceOrientation.LandscapeLeft;
        // Autorotation is limited to the two portrait orientations.
        SetPortraitOrientation();

        GameControl.UpdateSceneNames();

        // Create the A/B Test
        // SHOULD BE KEPT IN FIRST SCENE 
        GameControl.InitABTestKey();

        // LOAD LEVEL MAP LAST
        GameControl.LoadLevelMap();
    }

    void Start()
    {
        // With no logo time left at Start, the scene switch happens immediately instead of waiting
        // for Update.
        if (logoTime <= 0)
        {
            if (forceLandscape)
            {
                SceneManager.LoadScene(GameControl.startScene);
            }

            LandscapeMode(GameControl.IsLandScape);

            //hack to solve a bug in new unity version, a simple load to the correct screen if needed
            if (GameControl.lockOrientation) SceneManager.LoadScene(GameControl.startScene);
        }

        Debug.Log("AB Test Group " + GameControl.ABTest);
    }

    void Update()
    {
        
        logoTime -= Time.deltaTime;

        // Only in the frame the logo time runs out; Start did it when it had none.
        if (logoTime <= 0 && logoTime + Time.deltaTime > 0)
        {
            if (forceLandscape)
            {
                SceneManager.LoadScene(GameControl.startScene);
            }
            LandscapeMode(GameControl.IsLandScape);
            
            //hack to solve a bug in new unity version, a simple load to the correct screen if needed
            if (GameControl.lockOrientation) SceneManager.LoadScene(GameControl.startScene);
        }

        // While unlocked, each frame checks for a device rotation and reapplies the layout.
        if (!GameControl.lockOrientation)
            ChangeOrientation();

        // Copies the BoosterGuideUsage value into the boosterGuideUsage field every frame.
        GameControl.boosterGuideUsage = GameControl.BoosterGuideUsage;
    }

    private void ChangeOrientation()
    {
        if (GameControl.OrientationChanged)
        {
            GameControl.deviceOrientation = Input.deviceOrientation;
            LandscapeMode(GameControl.IsLandScape);
        }
    }

    private void LandscapeMode(bool landscape)
    {
        // Either array may be empty or unassigned; objects in one set are shown exactly when those
        // in the other are hidden.
        if (landscapeObjects != null && landscapeObjects.Length > 0)
        {
            foreach (GameObject go in landscapeObjects)
            {
                go.SetActive(landscape);
            }
        }
        if (portraitObjects != null && portraitObjects.Length > 0)
        {
            foreach (GameObject go in portraitObjects)
            {
                go.SetActive(!landscape);
            }
        }
    }

    private void SetPortraitOrientation()
    {
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    private void SetLandscapeOrientation()
    {
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }
}
