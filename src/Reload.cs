/*
 * Reloads the active scene by name after logging reload events. With looseSeeds set, Load first
 * calls SackOfSeeds.Get(1) and logs a lost seed; if the sack then holds no seeds, the shop opens
 * and the scene is not reloaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reload : MonoBehaviour
{
    public bool looseSeeds = false;

    void Start()
    {
	
	}

    void Update()
    {
	
	}

    public void Load()
    {
        if (looseSeeds)
        {
            SackOfSeeds.Get(1);
            GameControl.trackLevelInfo(GameControl.EventType.LostSeed, string.Empty);
            if (SackOfSeeds.AmountOfSeeds == 0)
            {
                GameControl.shopSelector.OpenShop();
                return;
            }
        }
        GameControl.trackLevelInfo(GameControl.EventType.Reload, string.Empty);
        GameControl.trackLevelMoves(GameControl.EventType.Reload.ToString());
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
