/*
 * Fills in the level-failed panel once per game end. Each frame, Update watches
 * GameControl.gameEnd. On the first frame it is set, and only if the level was not completed,
 * Update picks one of three layouts: unmet orders when GameControl.useOrders is on, no moves when
 * JMFUtils.gm.noMoreMoves is set, and a weak plant otherwise. Each layout sets the message text
 * and font size, the images, and which pair of cancel and replay buttons shows. The update flag
 * stops the panel being rebuilt every frame; it is re-armed when the game is no longer ended or
 * when Restart is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFailWindow : MonoBehaviour {

    public Text levelNumber;
    public Text levelInfo;
    public Text currentScore;
    public Text targetScoreDone;
    public Text targetScore;

    public Image weakPlantImage;
    public Image scareCrowOutImage;
    public Image scareCrowInImage;

    public GameObject orders;
    public GameObject boosters;

    public OrderMark waterMark;
    public OrderMark fertilizerMark;
    public OrderMark mineralMark;

    public Button replayButton;
    public Button nextButton;
    public Button cancelButton;

    /// <summary>
    /// Second cancel and replay pair, shown for the orders and no-moves layouts in place of
    /// cancelButton and replayButton; cancel2Button may be unassigned.
    /// </summary>
    public Button cancel2Button;
    public Button replay2Button;

    /// <summary>
    /// True while the panel still has to be filled for the current game end; it is cleared after
    /// the first ended frame.
    /// </summary>
    private bool update = true;

    /// <summary>
    /// Messages are read from GameControl when the component is created, each paired with its own
    /// font size: 44 for weak, 50 for no moves, 34 for unmet orders.
    /// </summary>
    private string weak = GameControl.levelFailWeak;
    private int weakFontSize = 44;
    private string nomoves = GameControl.levelFailNoMoves;
    private int nomovesFontSize = 50;
    private string noorders = GameControl.levelFailNoOrders;
    private int noordersFontSize = 34;

    private bool playOnce = true;

    void Awake ()
    {
        //levelInfo
        levelInfo.color = GameControl.fontColor;
        levelInfo.fontSize = 52;
        // The outline is added at runtime, using the shared colour and distance from GameControl.
        Outline o = levelInfo.gameObject.AddComponent<Outline>();
        o.effectColor = GameControl.outlineColor;
        o.effectDistance = GameControl.outlineDistance;
    }
    
    void Start () {
        orders.SetActive(false);
        if(boosters != null) boosters.SetActive(false);
    }

    /// <summary>
    /// Hides the orders and boosters and re-arms the flag, so the next game end rebuilds the panel.
    /// </summary>
    public void Restart()
    {
        orders.SetActive(false);
        if (boosters != null) boosters.SetActive(false);
        update = true;
    }
    
    void Update () {
        if (GameControl.gameEnd)
        {
            if (update)
            {
                int level = GameControl.currentLevel;

                if (!GameControl.levelCompleted)
                {
                    if(levelNumber != null)levelNumber.text = "Level "+level;

                    if (GameControl.useOrders)
                    {
                        levelInfo.text = noorders;
                        levelInfo.fontSize = noordersFontSize;
                        orders.SetActive(true);
                        // Each mark gets the collected count and the ordered amount for one
                        // resource.
                        waterMark.Set(GameControl.watersCount, GameControl.watersOrder);
                        fertilizerMark.Set(GameControl.fertilizersCount, GameControl.fertilizersOrder);
                        mineralMark.Set(GameControl.mineralsCount, GameControl.mineralsOrder);

                        weakPlantImage.enabled = false;
                        scareCrowOutImage.enabled = false;
                        scareCrowInImage.enabled = true;

                        // The next button shows only when the plant's IsExit is false.
                        if (JMFUtils.gm.plant.IsExit)
                        {
                            nextButton.gameObject.SetActive(false);
                        }
                        else
                        {
                            nextButton.gameObject.SetActive(true);
                        }

                        if (cancel2Button != null) cancel2Button.gameObject.SetActive(true);
                        replay2Button.gameObject.SetActive(true);
                        if (cancelButton != null) cancelButton.gameObject.SetActive(false);
                        replayButton.gameObject.SetActive(false);
                    }
                    else if (JMFUtils.gm.noMoreMoves)
                    {
                        levelInfo.text = nomoves;
                        levelInfo.fontSize = nomovesFontSize;
                        orders.SetActive(false);
                        weakPlantImage.enabled = false;
                        scareCrowOutImage.enabled = false;
                        scareCrowInImage.enabled = true;
                        nextButton.gameObject.SetActive(false);

                        if (cancel2Button != null) cancel2Button.gameObject.SetActive(true);
                        replay2Button.gameObject.SetActive(true);
                        if (cancelButton != null) cancelButton.gameObject.SetActive(false);
                        replayButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Fallback when orders are off and moves remain: the weak plant image and
                        // the outer scarecrow show, with the first cancel and replay pair.
                        levelInfo.text = weak;
                        levelInfo.fontSize = weakFontSize;
                        orders.SetActive(false);
                        // plantSprite is looked up twice; if it returns null, the image keeps its
                        // previous sprite but is still enabled.
                        if (PlantModels.plantSprite(level) != null)
                        {
                            weakPlantImage.sprite = PlantModels.plantSprite(level).plantFail();
                        }
                        weakPlantImage.enabled = true;
                        scareCrowOutImage.enabled = true;
                        scareCrowInImage.enabled = false;
                        nextButton.gameObject.SetActive(false);

                        if (cancel2Button != null) cancel2Button.gameObject.SetActive(false);
                        replay2Button.gameObject.SetActive(false);
                        if (cancelButton != null) cancelButton.gameObject.SetActive(true);
                        replayButton.gameObject.SetActive(true);
                    }

                    // Score, strength and required values are written for all three failure
                    // layouts.
                    currentScore.text = GameControl.Score.ToString();
                    targetScoreDone.text = GameControl.Strength.ToString();
                    targetScore.text = GameControl.Required.ToString();

                }
            }
            // Cleared even when the level was completed, so a win leaves this panel untouched
            // until the flag is re-armed.
            update = false;
        }
        else update = true;
    }
}
