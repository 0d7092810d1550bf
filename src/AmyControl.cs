/*
 * Drives the character's skeleton animations and tip bubble. Awake registers the instance in
 * GameControl.amy so other code can call ShowTip, PlayFinish and PlayPlayon. Update sets the
 * renderer's visibility every frame from GameControl flags, then counts down three separate
 * timers: one replays the idle animation at random intervals, one hides the tip bubble, and one
 * repeats the end-of-level animation. On guide levels, Update stops after the visibility step, so
 * none of the timers advance.
 */
using UnityEngine;

public class AmyControl : MonoBehaviour
{
    public GameObject tips;
    UnityEngine.UI.Image tip;
    UnityEngine.UI.Text tipText;

    SkeletonAnimation anim;
    MeshRenderer render;
    float timer;
    float tipTimer;
    float finalTimer;

    string startAnimation = "breath";
    string idleAnimation = "breath";
    string tipAnimation = "jump";
    string sadAnimation = "sad";
    float tipTime = 4.0f;
    float finalTime = 2.0f;
    int finalLoops = 2;
    string endAnimation = "jump";

    void Awake()
    {
        GameControl.amy = this;
    }

    void Start()
    {
        anim = GetComponent<SkeletonAnimation>();
        render = GetComponent<MeshRenderer>();
        if (tips != null)
        {
            tip = tips.GetComponentInChildren<UnityEngine.UI.Image>();
            tipText = tips.GetComponentInChildren<UnityEngine.UI.Text>();
            tip.gameObject.SetActive(false);
        }
        anim.state.SetAnimation(0, startAnimation, false);
        // The first idle replay comes after a random 1.9 to 4 seconds. Update draws a new delay
        // after each replay, so idle keeps repeating until PlayFinish or PlayPlayon sets timer to
        // zero.
        timer = Random.Range(1.9f, 4.0f);
    }

    void Update()
    {
        // The character is hidden only in portrait, before the game ends, while the board covers
        // her, and with no tip showing. A positive tipTimer keeps her visible while a tip bubble
        // is open.
        render.enabled = GameControl.IsLandScape || GameControl.gameEnd || !GameControl.BoardOverAmy || tipTimer > 0.0f;

        if (GameControl.guide != null && GameControl.guide.IsGuideLevel)
        {
            return;
        }
        if (timer > 0.0f)
        {
            timer -= Time.deltaTime;
            if (timer <= 0.0f)
            {
                timer = Random.Range(1.9f, 4.0f);
                anim.state.SetAnimation(0, idleAnimation, false);
            }
        }
        if (tipTimer > 0.0f)
        {
            tipTimer -= Time.deltaTime;
            if (tipTimer <= 0.0f)
            {
                tip.gameObject.SetActive(false);
            }
        }
        if (finalTimer > 0.0f)
        {
            finalTimer -= Time.deltaTime;
            if (finalTimer <= 0.0f)
            {
                anim.state.SetAnimation(0, endAnimation, false);
                // With finalLoops at 2, PlayFinish plays the end animation at once. After 2 s it
                // plays again and finalLoops drops to 1, which restarts the timer. After another 2
                // s it plays a third time, finalLoops reaches 0, and the repeats stop.
                finalLoops--;
                if (finalLoops > 0)
                {
                    finalTimer = finalTime;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when no tips object was assigned. An empty message falls back to
    /// GameControl.amyMoveTip. The bubble stays up for tipTime (4 s), then Update hides it.
    /// </summary>
    public void ShowTip(string tipMessage = "")
    {
        if (tip == null)
        {
            return;
        }
        if (tipMessage == string.Empty)
        {
            tipText.text = GameControl.amyMoveTip;
        }
        else
        {
            tipText.text = tipMessage;
        }
        tip.gameObject.SetActive(true);
        anim.state.SetAnimation(0, tipAnimation, false);
        tipTimer = tipTime;
    }

    /// <summary>
    /// A positive quality picks the jump animation and zero or less picks sad. Setting timer to
    /// zero stops idle replays, so they cannot cut into the end animation.
    /// </summary>
    public void PlayFinish(int levelQuality)
    {
        if (levelQuality > 0)
        {
            endAnimation = tipAnimation;
        }
        else
        {
            endAnimation = sadAnimation;
        }
        anim.state.SetAnimation(0, endAnimation, false);
        finalTimer = finalTime;
        timer = 0.0f;
    }

    /// <summary>
    /// Clears all three timers, so no idle, tip or end animation resumes after this one jump plays.
    /// </summary>
    public void PlayPlayon()
    {
        anim.state.SetAnimation(0, tipAnimation, false);
        finalTimer = 0.0f;
        timer = 0.0f;
        tipTimer = 0.0f;
        if (tip != null)
        {
            tip.gameObject.SetActive(false);
        }
    }
}
