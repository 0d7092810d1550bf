/*
 * Registers a quit-confirmation panel with GameControl, styles its level label, and toggles
 * visibility while pausing piece movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitGame : MonoBehaviour
{

    // Use this for initialization

    void Awake()
    {
        // Registering in Awake, before Start deactivates the object, lets other code reach this
        // panel while it is hidden.
        GameControl.quitGame = this;
        var textList = GetComponentsInChildren<Text>();
        foreach (var text in textList)
        {
            if (text.name == "LevelText")
            {
                text.color = GameControl.fontColor;
				text.fontSize = 56;
                var outline = text.gameObject.AddComponent<Outline>();
                outline.effectColor = GameControl.outlineColor;
                outline.effectDistance = GameControl.outlineDistance;
            }
        }
    }

    void Start()
    {
        // Hiding in Start rather than Awake lets Awake's registration and styling finish first.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Open()
    {
        // Stays set while the panel is open; only Close clears it.
        GameControl.blockPieceMovement = true;
        gameObject.SetActive(true);
        GameControl.trackLevelInfo(GameControl.EventType.QuitButtonGamePlayMenu, string.Empty);
    }

    public void Close()
    {
        GameControl.blockPieceMovement = false;
        gameObject.SetActive(false);
    }
}
