/*
 * Shows a lock button for one world, positioned from World.openWorld. The button appears once the
 * unlock window has been opened and this world is the first closed one, and it hides again as soon
 * as the world is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelOpen : MonoBehaviour {

    public int worldId;
    public bool firstOpen = false;

    private Image img;
    private Button bt;

    void Awake() {
        // The world id comes from the text between parentheses in the object name, so "Lock (3)"
        // gives 3; a name without both parentheses makes Substring or Parse throw.
        string name = transform.gameObject.name;
        int i = name.IndexOf('(') + 1;
        int l = name.IndexOf(')') - i;
        worldId = int.Parse(name.Substring(i, l));

        img = gameObject.GetComponent<Image>();
        bt = gameObject.GetComponent<Button>();
    }

    void Start() {
        SetActive(false);
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Vector3 pos = rt.localPosition;
        pos.x = World.openWorld[worldId].crossPosition.x;
        // In portrait, the button sits 190 units left of the world's cross position.
        if(!GameControl.IsLandScape) pos.x -= 190;
        rt.localPosition = pos;
    }

    void Update() {
        if (!firstOpen && World.unlockWindow.windowOpenOnce && World.FirstClosed() == worldId) {
            SetActive(true);
            firstOpen = true;
        }

        if (gameObject.activeSelf && World.IsOpen(worldId)) SetActive(false);

    }

    public void openWindown() {
        World.unlockWindow.OpenWindow();
    }

    /// <summary>
    /// Only the image and button are toggled; the GameObject stays active, so Update keeps running.
    /// </summary>
    private void SetActive(bool active) {
        img.enabled = active;
        bt.enabled = active;
    }
}
