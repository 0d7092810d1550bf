/*
 * Runs in-level tutorial popups of two kinds: one-off mini-guide messages, and a three-step
 * booster guide that grants a booster, shows what it does and then fires it. Next() is the single
 * entry point, called by the guide button or when nextTimer runs out in Update. Each time it asks
 * CheckLevel which guide entry fits GameControl.currentLevel, then uses the shared step counter
 * index to pick what to do. Other code reaches the instance through GameControl.guideBoosters and
 * can query the IsBoosterLevel and IsBoosterGuideOnly properties.
 */
using UnityEngine;
using UnityEngine.UI;


public class GuideBoosters : MonoBehaviour {

    public GameObject guideUI;
    public GameObject shadow;
    public GameObject board;
    public Text title;
    public Text message;
    public Image image;
    public Button nextButton;
    public Text textButton;
    public GameObject glowAnimation;

    public GameObject[] boosterButtons;
    public Sprite[] boosterImages;

	public GameObject[] styles;
    public Sprite[] messageImages;

    /// <summary>
    /// Once set by ShowMessage, later ShowMessage calls do nothing until Start resets it.
    /// </summary>
    bool messageShown;

    // Numbering of each element is (style, levelid, image, title, message)
    private string[][] messageText = GameControl.miniGuideTexts;
    private string messageButtonText = GameControl.miniGuideButtonText;

    /// <summary>
    /// boosterLevel, boosterType, boosterTitle, boosterText, boosterImages and boosterButtons are
    /// parallel arrays indexed by the guide number that CheckLevel returns.
    /// </summary>
    private int[] boosterLevel = GameControl.boosterGuideLevels;
    private GameControl.BoosterType[] boosterType = new GameControl.BoosterType[] { GameControl.BoosterType.Rack, GameControl.BoosterType.Pickaxe, GameControl.BoosterType.Keys };
    private string[] boosterTitle = GameControl.boosterGuideTitle;
    private string[] boosterText = GameControl.boosterGuideMessage;

    private PieceSet[] boosterPieces = new PieceSet[]{
        new PieceSet (new BoardPosition[]{
            new BoardPosition(0, 0),
            new BoardPosition(3, 0)
        }),
        new PieceSet (new BoardPosition[]{
            new BoardPosition(2, 0)
        }),
        new PieceSet (new BoardPosition[]{
            new BoardPosition(0, 7)
        }),
    };

    private GameManager manager;
    /// <summary>
    /// Step counter: -1 selects a mini-guide message, and 0 to 2 select booster steps. It is
    /// incremented after each booster step, so a value above totalIndexSteps means the guide has
    /// finished.
    /// </summary>
    private int index;
    private int level;

    private float nextTimer;

    /// <summary>
    /// Once true, every Next call only hides the message.
    /// </summary>
    private bool showMessage;

    private int totalIndexSteps = 2;

    /// <summary>
    /// The original button label, restored by HideMessage after ShowMessage swaps in
    /// messageButtonText.
    /// </summary>
    private string boosterButtonText;

    void Awake() {
        // Registers in Awake rather than Start, so other components' Start methods can already
        // find this instance.
        GameControl.guideBoosters = this;
    }

    // Use this for initialization
    void Start () {

        messageShown = false;

        // Captured before any message can overwrite the label.
        boosterButtonText = textButton.text;

        foreach (GameObject g in styles)
        {
            g.SetActive(false);
        }

        manager = JMFUtils.gm;

        shadow.SetActive(false);
        board.SetActive(false);
        guideUI.SetActive(false);

        level = GameControl.currentLevel - 1;
    }
	
	// Update is called once per frame
	void Update () {
        // Counts down by frame time and calls Next exactly once when the timer crosses zero.
        if (nextTimer > 0f) {
            nextTimer -= Time.deltaTime;
            if (nextTimer <= 0f) {
                nextTimer = 0f;
                Next();
            }
        }
	}

    /// <summary>
    /// Matches the level against boosterLevel only, ignoring level status and usage flags, and
    /// returns the first matching guide number or -1.
    /// </summary>
    int CheckLevelBoosterOnly() {
        for (int i = 0; i < boosterLevel.Length; i++) {
            if (GameControl.currentLevel == boosterLevel[i]) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Booster levels are checked before messages. A booster level whose usage flag is not "N"
    /// returns -1 without looking at messages. For example, if currentLevel equals boosterLevel[1]
    /// with flag "N", it returns 1 and leaves index unchanged. A message match also sets index to
    /// -1 as a side effect.
    /// </summary>
    int CheckLevel() {
        if (GameControl.LevelStatus(GameControl.currentLevel) > 0) {
            return -1;
        }
        for (int i = 0; i < boosterLevel.Length; i++) {
            if (GameControl.currentLevel == boosterLevel[i]) {
                if (GameControl.BoosterGuideUsage[i] != "N") {
                    return -1;
                }
                return i;
            }
        }
        for (int i = 0; i < messageText.Length; i++) {
            if (GameControl.currentLevel == int.Parse(messageText[i][1])) {
                index = -1;
                return i;
            }
        }
        return -1;
    }

    public void Next() {
        if (showMessage) {
            HideMessage();
            return;
        }

        int idx = CheckLevel();

        if (idx >= 0) {

            guideUI.SetActive(true);

            // index is -1 only when CheckLevel just matched a message row; in that case idx is a
            // messageText row, not a booster number.
            if (index < 0)
            {
                ShowMessage(idx);
            }
            else
            {
                switch (index)
                {
                    case 0:
                        // Show tutorial message
                        AddBooster(idx);
                        title.text = boosterTitle[idx];
                        message.text = boosterText[idx];
                        image.sprite = boosterImages[idx];
                        // The booster sprite is assigned, but the image stays hidden here.
                        image.enabled = false;
                        shadow.SetActive(false);
                        board.SetActive(true);
                        ShowBooster(idx);
                        // Suggestions stay off for the whole guide and come back on only at step
                        // 2.
                        manager.allowSugestions = false;
                        break;
                    case 1:
                        // Hide tutorial message
                        UnfreezeAll();
                        // Fires the booster that step 0 granted, then pushes its button back to z
                        // 0.
                        UseBooster(idx);
                        ShowBooster(idx, false);
                        board.SetActive(false);
                        break;
                    case 2:
                        shadow.SetActive(false);
                        board.SetActive(false);
                        guideUI.SetActive(false);
                        gameObject.SetActive(false);
                        UnfreezeAll();
                        manager.allowSugestions = true;
                        // Records the guide as used, so CheckLevel returns -1 for this level from
                        // now on.
                        GameControl.SetBoosterGuideUsage(idx);
                        break;
                }
                // After step 2, index becomes 3, which exceeds totalIndexSteps and turns
                // IsBoosterLevel false.
                index++;
            }
        }

    }

    /// <summary>
    /// A negative x selects the seed and a negative y the exit; anything else is a board cell. show
    /// pulls the object to z -2 with sorting order 2 (front panels 3) so it draws above the shadow,
    /// and false restores 0.
    /// </summary>
    public void ShowPiece(BoardPosition pos, bool show = true) {
        if (pos.x < 0) {
            Vector3 newPos = manager.seed.transform.position;
            newPos.z = (show ? -2 : 0);
            SpriteRenderer[] renderers = manager.seed.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer r in renderers) {
                r.sortingOrder = (show ? 2 : 0);
            }
            manager.seed.transform.position = newPos;
        }
        else if (pos.y < 0) {
            Vector3 newPos = manager.Exit.transform.position;
            newPos.z = (show ? -2 : 0);
            SpriteRenderer[] renderers = manager.Exit.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer r in renderers) {
                r.sortingOrder = (show ? 2 : 0);
            }
            manager.Exit.transform.position = newPos;
        }
        else {
            Vector3 newPos = manager.iBoard(pos).piece.thisPiece.transform.position;
            newPos.z = (show ? -2 : 0);
            SpriteRenderer[] renderers = manager.iBoard(pos).piece.thisPiece.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer r in renderers) {
                r.sortingOrder = (show ? 2 : 0);
            }
            manager.iBoard(pos).piece.thisPiece.transform.position = newPos;
            // The piece is unfrozen whether it is being shown or hidden.
            manager.iBoard(pos).piece.Freeze(false);
            if (manager.iBoard(pos).panel.frontPanel != null) {
                SpriteRenderer[] rend = manager.iBoard(pos).panel.frontPanel.GetComponentsInChildren<SpriteRenderer>();
                if (rend != null && rend.Length > 0) {
                    foreach (SpriteRenderer r in rend) {
                        r.sortingOrder = (show ? 3 : 0);
                    }
                }
            }
        }
    }

    public void ShowBooster(int idx, bool show = true) {
        // Guide numbers without a matching button are skipped.
        if (idx < boosterButtons.Length) {
            Vector3 newPos = boosterButtons[idx].transform.localPosition;
            newPos.z = (show ? -2 : 0);
            boosterButtons[idx].transform.localPosition = newPos;
        }
    }

    public void UseBooster(int idx) {
        if (idx < boosterButtons.Length) {
            Booster booster = boosterButtons[idx].GetComponentInChildren<Booster>();
            booster.UseBooster();
        }
    }

    public void AddBooster(int idx) {
        if (idx < boosterButtons.Length) {
            GameControl.BoosterAdd(boosterType[idx], 2);
        }
    }

    /// <summary>
    /// Walks every cell of the board and unfreezes its piece, so every cell is expected to hold a
    /// piece.
    /// </summary>
    public void UnfreezeAll() {
        Board board;
        Board[,] b = manager.gameBoard.board;
        int n = b.GetLength(0);
        int m = b.GetLength(1);
        for (int i = 0; i < n; i++) {
            for (int j = 0; j < m; j++) {
                board = b[i, j];
                board.piece.Freeze(false);
            }
        }
    }

    /// <summary>
    /// Returns true as soon as the current level reaches the guide level for that type, whether or
    /// not the guide was completed. If Pickaxe's level is L, any level at or above L returns true.
    /// </summary>
    public bool IsBoosterAlreadyShown(GameControl.BoosterType type) {
        for (int i = 0; i < boosterLevel.Length; i++) {
            if (boosterType[i] == type && GameControl.currentLevel >= boosterLevel[i]) {
                return true;
            }
        }

        return false;
    }

    public bool IsBoosterGuideOnly {
        get {
            if (GameControl.LevelStatus(GameControl.currentLevel) > 0) {
                return false;
            }
            // Unlike IsBoosterLevel, this ignores usage flags and messages and never changes
            // index.
            return CheckLevelBoosterOnly() >= 0 && !(index > totalIndexSteps);
        }
    }

    public bool IsBoosterLevel {
        get {
            if (GameControl.LevelStatus(GameControl.currentLevel) > 0) {
                return false;
            }
            // CheckLevel may set index to -1 here, which makes the next Next call show a message.
            return CheckLevel() >= 0 && !(index > totalIndexSteps);
        }
    }

    public GameControl.BoosterType getType {
        get {
            int idx = CheckLevel();
            if (idx >= 0 && index <= totalIndexSteps) {
            }
            return GameControl.BoosterType.none;
        }
    }

    /// MINIGUIDE -------------------------------------------------------------

    // Id is index in messageText array
    public void ShowMessage(int id) {

        // At most one message is shown per component lifetime.
        if (messageShown) {
            return;
        }

        // Get style
        int style = int.Parse(messageText[id][0]);
        int levelId = int.Parse(messageText[id][1]);
        int imageNum = int.Parse(messageText[id][2]);
        string headText = messageText[id][3];
        string mainText = messageText[id][4];

        shadow.SetActive(true);
        guideUI.SetActive(true);
        board.SetActive(true);
        image.enabled = false;
        message.enabled = false;

        // style and imageNum are 1-based, so 1 maps to styles[0] and messageImages[0].
        styles[style - 1].SetActive(true);

        Text[] texts = styles[style - 1].GetComponentsInChildren<Text>();
        Image[] images = styles[style - 1].GetComponentsInChildren<Image>();

        title.text = headText;
		texts[0].text = mainText;
        images[0].sprite = messageImages[imageNum - 1];

        // Style 2 fills a second panel from the following row, id + 1, so such a row must not be
        // the last in messageText.
        if (style == 2) {
            int imageNum2 = int.Parse(messageText[id + 1][2]);
            string mainText2 = messageText[id + 1][4];
            texts[1].text = mainText2;
            images[1].sprite = messageImages[imageNum2 - 1];
        }

        textButton.text = messageButtonText;

        showMessage = true;

		messageShown = true;

        UnfreezeAll();
    }

    public void HideMessage() {
        // If nothing is open, it returns early and leaves index and the label untouched.
        if (!board.activeSelf) {
            return;
        }
        // Resets the booster step counter to its first step.
        index = 0;
        textButton.text = boosterButtonText;
        foreach (GameObject g in styles)
        {
            g.SetActive(false);
        }
        shadow.SetActive(false);
        board.SetActive(false);
        guideUI.SetActive(false);
    }

    public void MoveBooster(Vector3 pos, float time) {
        // Builds a throwaway sprite of the current guide image at twice the scale, tilted -45
        // degrees, placed at z -3 in front of the board and destroyed after time seconds.
        GameObject tmpObject = new GameObject();
        SpriteRenderer rend = tmpObject.AddComponent<SpriteRenderer>();

        rend.sprite = image.sprite;

        tmpObject.transform.localScale = 2 * Vector3.one;
        tmpObject.transform.Rotate(0, 0, -45);
        pos.z = -3f;
        // Offsets by a quarter of the sprite's bounds; for bounds of 2 by 2, the sprite shifts
        // left and down by 0.5.
        tmpObject.transform.position = pos - 0.25f * rend.bounds.size;

        Destroy(tmpObject, time);
    }
}
