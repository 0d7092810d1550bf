/*
 * Runs scripted tutorial steps on certain levels. A LevelGuide holds parallel per-step arrays, and
 * a PieceSet lists the board positions to spotlight. Guide registers itself in Awake and picks its
 * guide entry in Start. Each call to Next then shows the step at `index`: it restores the previous
 * step's pieces, highlights the current ones through ShowPiece, may animate a hand and starts
 * gnome animations. After the last step it hides the UI, disables itself and unfreezes the board.
 * Update drives the auto-advance timer, repeats move suggestions on highlighted pieces and keeps
 * plant branches at sorting order 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

/// <summary>
/// All arrays are indexed by step number. Next takes the step count from messages.Length, so the
/// other arrays must be at least that long.
/// </summary>
public class LevelGuide
{
    public string[] messages;
    public string[] animation;
    public string[] buttonShow;
    public PieceSet[] pieces;
    /// <summary>
    /// Indexed as [step, slot], with one column per gnome shown at once; -1 or an index outside
    /// `gnomes` shows nobody in that slot.
    /// </summary>
    public int[,] characters;
    public bool[] handShow;

    public LevelGuide(string[] msg, string[] anim, string[] bts, PieceSet[] pcs, int[,] chars, bool[] hand)
    {
        messages = msg;
        animation = anim;
        buttonShow = bts;
        pieces = pcs;
        characters = chars;
        handShow = hand;
    }
}

public class PieceSet
{
    public BoardPosition[] pieces;
    /// <summary>
    /// Next skips highlighting and the hand for a step whose set is empty.
    /// </summary>
    public bool isEmpty = true;
    public PieceSet()
    {
        isEmpty = true;
    }

    /// <summary>
    /// The set is flagged non-empty and keeps the given array.
    /// </summary>
    public PieceSet(BoardPosition[] pcs)
    {
        pieces = new BoardPosition[pcs.Length];
        pieces = pcs;
        isEmpty = false;
    }
}

public class Guide : MonoBehaviour
{
    public GameObject guideUI;
    public GameObject shadow;
    public SkeletonAnimation[] gnomes;
    public Text message;
    public Button nextButton;
    private GameManager manager;
    private int index;
    private int level;

    public string startAnimation = "speaking";

    private GameObject handPrefab;
    private float nextTimer = 0f;
    public float sugestionTimer = 0f;
    private System.Collections.IEnumerator coroutine;
    private GameObject TheHand;
    private Vector3 originalScale;
    private Vector3 originalScale2;
    private bool hidePlant = false;

    /// <summary>
    /// Entry i belongs to GameControl.levelToShowGuide[i]. Positions with a negative coordinate
    /// address UI elements rather than board cells (see ShowPiece). The hand moves from a step's
    /// first position to its second, only when handShow is true for that step.
    /// </summary>
    LevelGuide[] levelGuide = new LevelGuide[]
    {
        new LevelGuide
        (
            GameControl.guideLevel1Texts,
            new string[] {"speaking", "speaking", "pointing play", "pointing play", "speaking"},
            GameControl.guideLevel1ButtonTexts,
            new PieceSet[]
            {
                new PieceSet(new BoardPosition[]{new BoardPosition(-1, 0)}), 
                new PieceSet(new BoardPosition[]{new BoardPosition(0,-1)}), 
                new PieceSet(new BoardPosition[]{new BoardPosition(2, 0),new BoardPosition(3, 0)}), 
                new PieceSet(new BoardPosition[]{new BoardPosition(2, 1),new BoardPosition(2, 2)}), 
                new PieceSet(new BoardPosition[]{new BoardPosition(0, 2),new BoardPosition(1, 2)}), 
            },
            new int[,]
            {
                {-1},
                {-1},
                {-1},
                {-1},
                {-1},
                {-1}
            },
            new bool[]
            {
                false, false, true, true, true
            }
        ),
		new LevelGuide
		(
				GameControl.guideLevel2Texts,
				new string[] {"speaking","breath", "breath", "breath"},
				GameControl.guideLevel2ButtonTexts,
				new PieceSet[]
				{
					new PieceSet(new BoardPosition[]{new BoardPosition(0, 1), new BoardPosition(1,1)}), 
					new PieceSet(new BoardPosition[]{new BoardPosition(0,1), new BoardPosition(0, 2)}), 
					new PieceSet(new BoardPosition[]{new BoardPosition(-1, -1)}), 
					new PieceSet(new BoardPosition[]{new BoardPosition(1, 2),new BoardPosition(2, 2)}) 
				},
				new int[,]
				{
					{-1, -1},
					{-1, -1},
					{-1, -1},
					{-1, -1}
				},
				new bool[]
				{
					true, true, false, true
				}
		),
    };

    List<GamePiece> highlight = new List<GamePiece>();

    void Awake()
    {
        // Other code reaches this guide through GameControl.guide.
        GameControl.guide = this;
    }

    // Use this for initialization
    void Start()
    {
        handPrefab = Resources.Load("hand") as GameObject;
        manager = JMFUtils.gm;

        // The seed and exit scales are captured before ShowPiece doubles them, so hiding can
        // restore their original size.
        originalScale = manager.seed.transform.localScale;
        originalScale2 = manager.Exit.transform.localScale;

        shadow.SetActive(false);
        guideUI.SetActive(false);
        level = LevelToGuide(GameControl.currentLevel);
        // Puts the seed (-1,0) and the exit (0,-1) into their hidden state before the first step.
        ShowPiece(new BoardPosition(-1, 0), false);
        ShowPiece(new BoardPosition(0, -1), false);
        foreach (SkeletonAnimation gnome in gnomes){ 
            gnome.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Set to 5 by a "5" button label; when it reaches zero it calls Next once.
        if (nextTimer > 0)
        {
            nextTimer -= Time.deltaTime;
            if (nextTimer <= 0)
            {
                nextTimer = 0;
                Next();
            }
        }
        // A negative sugestionTimer stops hints. Otherwise it counts up while pieces are
        // highlighted. Each time it passes manager.timeToSugestion, every highlighted piece
        // restarts its suggestion and the count starts over from 0.
        if (highlight.Count > 0 && sugestionTimer >= 0)
        {
            sugestionTimer += Time.deltaTime;
            if (sugestionTimer > manager.timeToSugestion)
            {
                foreach (GamePiece piece in highlight)
                {
                    piece.startSugestion();
                }
                sugestionTimer = 0f;
            }
        }

        // Re-applied every frame while the flag is set, so branches added later also drop to order
        // 0.
        if (hidePlant)
        {
            foreach (Branch branch in manager.plant.branchList)
            {
                foreach (SpriteRenderer render in branch.gameObject.GetComponentsInChildren<SpriteRenderer>())
                {
                    render.sortingOrder = 0;
                }
            }
        }
    }

    /// <summary>
    /// Outside guide levels, the call is passed on to the booster guide when that one is active.
    /// </summary>
    public void Next()
    {
        if (IsGuideLevel)
        {
            if (TheHand != null)
            {
                // The coroutine is stopped before the hand is destroyed, so a pending delayed show
                // cannot act on a new hand.
                if (coroutine != null) StopCoroutine(coroutine);
                Destroy(TheHand);
                TheHand = null;
            }
            highlight.Clear();
            sugestionTimer = 0f;
            guideUI.SetActive(true);
            // Past the last message the guide closes, deactivates its own GameObject (which stops
            // Update) and unfreezes every board piece.
            if (index >= levelGuide[level].messages.Length)
            {
                shadow.SetActive(false);
                guideUI.SetActive(false);
                gameObject.SetActive(false);
                UnfreezeAll();
            }
            else
            {
                message.text = levelGuide[level].messages[index];
                shadow.SetActive(true);
                // An empty label hides the button; "5" hides it and advances by itself after 5
                // seconds; any other text becomes the button label.
                if (levelGuide[level].buttonShow[index] == string.Empty)
                {
                    nextButton.gameObject.SetActive(false);
                }
                else if (levelGuide[level].buttonShow[index] == "5")
                {
                    nextButton.gameObject.SetActive(false);
                    nextTimer = 5f;
                }
                else
                {
                    nextButton.gameObject.SetActive(true);
                    nextButton.GetComponentInChildren<Text>().text = levelGuide[level].buttonShow[index];
                }

                // Restores the previous step's pieces before spotlighting the current ones; step 0
                // has no previous step.
                if (index > 0)
                {
                    if (!levelGuide[level].pieces[index - 1].isEmpty)
                    {
                        foreach (BoardPosition p in levelGuide[level].pieces[index - 1].pieces)
                        {
                            ShowPiece(p, false);
                        }
                    }
                }

                if (!levelGuide[level].pieces[index].isEmpty)
                {
                    foreach (BoardPosition p in levelGuide[level].pieces[index].pieces)
                    {
                        ShowPiece(p, true);
                    }
                    // The hand needs at least two positions, because it moves from the first to
                    // the second.
                    if (levelGuide[level].handShow[index] && levelGuide[level].pieces[index].pieces.Length >= 2)
                    {
                        Vector3 pointA = manager.iBoard(levelGuide[level].pieces[index].pieces[0]).position;
                        Vector3 pointB = manager.iBoard(levelGuide[level].pieces[index].pieces[1]).position;
                        ShowTheHand(pointA, pointB);
                    }
                }

                // All gnomes are hidden first, then only the ones listed for this step are shown.
                // An animation plays, without looping on track 0, only when the skeleton data
                // contains it.
                foreach (SkeletonAnimation gnome in gnomes)
                {
                    gnome.gameObject.SetActive(false);
                }

                for (int i = 0; i < levelGuide[level].characters.GetLength(1); i++)
                {
                    int character = levelGuide[level].characters[index, i];
                    if (character >= 0 && character < gnomes.Length)
                    {
                        gnomes[character].gameObject.SetActive(true);
                        Spine.Animation anim = gnomes[character].Skeleton.Data.FindAnimation(levelGuide[level].animation[index]);
                        if (anim != null){ 
                            gnomes[character].state.SetAnimation(0, levelGuide[level].animation[index], false);
                        }
                    }
                }
            }
            // The index also advances on the closing call.
            index++;
        }
        else if (GameControl.guideBoosters != null && GameControl.guideBoosters.IsBoosterLevel)
        {
            GameControl.guideBoosters.Next();
        }
    }

    /// <summary>
    /// Replaces any existing hand. The new one is created inactive with its renderers at sorting
    /// order 3, then a coroutine reveals it after theHandDelay seconds (2.5).
    /// </summary>
    public void ShowTheHand(Vector3 pointA, Vector3 pointB)
    {
        if (TheHand != null)
        {
            if (coroutine != null) StopCoroutine(coroutine);
            Destroy(TheHand);
            TheHand = null;
        }
        TheHand = Instantiate(handPrefab) as GameObject;
        TheHand.transform.localScale = Vector3.one;
        foreach (SpriteRenderer render in TheHand.GetComponentsInChildren<SpriteRenderer>())
        {
            render.sortingOrder = 3;
        }
        TheHand.SetActive(false);
        coroutine = ShowTheHandDelayed(pointA, pointB);
        StartCoroutine(coroutine);
    }

    float theHandDelay = 2.5f;

    private IEnumerator ShowTheHandDelayed(Vector3 pointA, Vector3 pointB)
    {
        yield return new WaitForSeconds(theHandDelay);
        // The hand may already have been destroyed by Next or by a newer call during the wait.
        // Once shown, it is destroyed after 4 seconds.
        if (TheHand != null)
        {
            HandMovement move = TheHand.GetComponent<HandMovement>();
            move.StartMove(pointA, pointB);
            TheHand.SetActive(true);
            Destroy(TheHand, 4);
        }
    }

    /// <summary>
    /// Dispatches on the sign of the position. Both coordinates negative means the game UI, x
    /// negative means the seed, y negative means the exit, and anything else is a board cell. For
    /// the UI in landscape, showing sets canvas 1 to order 5 and canvas 2 to 6, and hiding sets
    /// them to 2 and 3. In portrait, canvas 1 and the star bars use 6 when shown and 4 when hidden.
    /// </summary>
    public void ShowPiece(BoardPosition pos, bool show = true)
    {
        if (pos.x < 0 && pos.y < 0)
        {
            int shownOrder = GameControl.IsLandScape ? 5 : 6;
            int hiddenOrder = GameControl.IsLandScape ? 2 : 4;
            manager.GameUICanvas1.sortingOrder = show ? shownOrder : hiddenOrder;

            if (GameControl.IsLandScape)
            {
                manager.GameUICanvas2.sortingOrder = show ? 6 : 3;
                if (manager.GameUIPowerbarCanvas != null)
                {
                    GlowControl glow = manager.GameUIPowerbarCanvas.GetComponentInChildren<GlowControl>();
                    if (glow != null)
                    {
                        glow.Show(show, show ? 4 : 1);
                    }
                }
            }
            else
            {
                if (manager.GameUIUpCanvas != null)
                {
                    manager.GameUIUpCanvas.sortingOrder = show ? 1 : 1;
                }
                if (manager.GameUIPowerbarCanvas != null)
                {
                    manager.GameUIPowerbarCanvas.sortingOrder = show ? 4 : 1;
                    GlowControl glow = manager.GameUIPowerbarCanvas.GetComponentInChildren<GlowControl>();
                    if (glow != null)
                    {
                        glow.Show(show, show ? 4 : 1);
                    }
                }
            }

            manager.GameUIBarStar1.sortingOrder = show ? shownOrder : hiddenOrder;
            manager.GameUIBarStar2.sortingOrder = show ? shownOrder : hiddenOrder;
            manager.GameUIBarStar3.sortingOrder = show ? shownOrder : hiddenOrder;

            if (GameControl.IsLandScape)
            {
                foreach (Image image in manager.GameUICanvas1.GetComponentsInChildren<Image>())
                {
                    if (image.gameObject.name == "Grass")
                    {
                        image.enabled = !show;
                    }
                }
            }

            // Tells Update whether to keep forcing branch renderers to order 0.
            hidePlant = show;

            SpriteRenderer sprite = shadow.GetComponent<SpriteRenderer>();
			Color temp = sprite.color;
			// The shadow is more opaque while the UI is spotlighted: alpha 211/255 instead of
			// 160/255.
			temp.a = show ? 211f/255f : 160f/255f;
			sprite.color = temp;
        }
        else if (pos.x < 0)
        {
            Animator anim = manager.seed.GetComponentInChildren<Animator>();
            anim.enabled = show;

            Vector3 position = manager.seed.transform.localPosition;

            // Only the level that shows the entry and exit moves the seed in x and y; on other
            // levels only z changes.
            if (GameControl.currentLevel == GameControl.levelThatShowEntryAndExit)
            {
                position.x = show ? -4 : -2;
                position.y = show ? -9f : -8.5f;
            }

            position.z = show ? -2 : 0;

            // Shown at twice its captured scale, and back to that scale when hidden.
            Vector3 scale = show ? 2f * originalScale : originalScale;
            foreach (SpriteRenderer render in anim.GetComponentsInChildren<SpriteRenderer>())
            {
                render.sortingOrder = show ? 2 : 0;
            }
            manager.seed.transform.localPosition = position;
            manager.seed.transform.localScale = scale;
        }
        else if (pos.y < 0)
        {
            Animator anim = manager.Exit.GetComponentInChildren<Animator>();
            anim.enabled = show;

            Vector3 position = manager.Exit.transform.localPosition;

            // Here z changes only on the level that shows the entry and exit.
            if (GameControl.currentLevel == GameControl.levelThatShowEntryAndExit)
            {
                position.y = show ? 8.4f : 6.4f;

                position.z = show ? -2 : 0;
            }

            Vector3 scale = show ? 2f * originalScale2 : originalScale2;
            foreach (SpriteRenderer render in anim.GetComponentsInChildren<SpriteRenderer>())
            {
                render.sortingOrder = show ? 2 : 0;
            }
            manager.Exit.transform.localPosition = position;
            manager.Exit.transform.localScale = scale;
        }
        else
        {
            // A board piece is brought forward to z -2 and sorting order 2, and is unfrozen
            // whether it is shown or hidden. Hiding does not remove it from `highlight`; Next
            // clears that list.
            Vector3 position = manager.iBoard(pos).piece.thisPiece.transform.position;
            position.z = show ? -2 : 0;
            foreach (SpriteRenderer render in manager.iBoard(pos).piece.thisPiece.GetComponentsInChildren<SpriteRenderer>())
            {
                render.sortingOrder = show ? 2 : 0;
            }
            manager.iBoard(pos).piece.thisPiece.transform.position = position;
            manager.iBoard(pos).piece.Freeze(false);
            if (show)
            {
                highlight.Add(manager.iBoard(pos).piece);
            }
        }
        // Sets the first hint to fire half a second after the spotlight changes.
        sugestionTimer = manager.timeToSugestion - 0.5f;
    }

    /// <summary>
    /// Every cell on the board is visited, so each cell is expected to hold a piece.
    /// </summary>
    public void UnfreezeAll()
    {
        Board[,] boards = manager.gameBoard.board;
        int n = boards.GetLength(0);
        int m = boards.GetLength(1);

        for (int j = 0; j < n; j++)
            for (int i = 0; i < m; i++)
            {
                Board board = boards[j, i];
                board.piece.Freeze(false);
            }
    }

    public bool IsGuideLevel
    {
        get
        {
            // A level whose status is above 0 never shows the guide again.
            if (GameControl.LevelStatus(GameControl.currentLevel) > 0) return false;
            return LevelToGuide(GameControl.currentLevel) >= 0;
        }
    }

    /// <summary>
    /// Returns the position in GameControl.levelToShowGuide, or -1 when the level is not listed.
    /// The comparison uses GameControl.currentLevel, not the `level` argument.
    /// </summary>
    public int LevelToGuide(int level)
    {
        for (int i = 0; i < GameControl.levelToShowGuide.Length; i++)
        {
            if (GameControl.currentLevel == GameControl.levelToShowGuide[i]) return i;
        }

        return -1;
    }
}
