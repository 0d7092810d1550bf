/*
 * Slides the child GirlControl character in from x 600 to her placed position whenever
 * GameControl.GameMessage is set. Once she has nearly stopped, it shows the FadeOut balloon; when
 * messageTime runs out, it hides the balloon, decrements GameControl.GameMessageCount and clears
 * the flag to wait for the next message. The object destroys itself when the count reaches zero,
 * and also hides the girl if the count goes negative.
 */
using UnityEngine;

public class GameMessage : MonoBehaviour
{
    public bool start;
    public FadeOut ballon;
    public GirlControl girl;
    float timer;
    float time = 3.0f;
    public Vector3 pointA;
    public Vector3 pointB;
    Vector3 target;
    Vector3 velocity = Vector3.zero;

    public float triggerSpeed = 0.1f;
    public float smoothTime = 0.3f;
    float messageTimer;
    float messageTime = 6.0f;

    void Awake()
    {
        girl = gameObject.GetComponentInChildren<GirlControl>();
        ballon = gameObject.GetComponentInChildren<FadeOut>();
        ballon.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start ()
    {
        pointA = girl.transform.localPosition;
        pointB = pointA;
        // Her start position is off to the right at local x 600, with her placed position as the
        // first target.
        pointB.x = 600.0f;
        girl.transform.localPosition = pointB;
        target = pointA;
        timer = time;
        messageTimer = messageTime;
    }
	
    /// <summary>
    /// Restores the target and both timers between messages, so the next message runs the same
    /// sequence.
    /// </summary>
    void Reset()
    {
        target = pointA;
        timer = time;
        messageTimer = messageTime;
    }

    // Update is called once per frame
    void Update ()
    {
        if (GameControl.GameMessageCount < 0)
        {
            girl.gameObject.SetActive(false);
            GameControl.GameMessage = false;
            Destroy(gameObject);
            return;
        }
        if (GameControl.GameMessage)
        {
            // messageTimer runs from the moment the flag is set, including travel time. With 6 s
            // and a 2 s slide, the balloon shows for about 4 s.
            messageTimer -= Time.deltaTime;
            // Move towards
            girl.transform.localPosition = Vector3.SmoothDamp(girl.transform.localPosition, target, ref velocity, smoothTime);
            // SmoothDamp velocity falls below triggerSpeed (0.1) only when she is nearly at the
            // target. The balloon appears on the first such frame; the else-if means hiding is
            // checked only on later frames.
            if (Mathf.Abs(velocity.magnitude) < triggerSpeed)
            {
                if (!ballon.gameObject.activeSelf)
                {
                    ballon.gameObject.SetActive(true);
                }
                else if (messageTimer <= 0.0f)
                {
                    ballon.Reset();
                    ballon.gameObject.SetActive(false);
                    GameControl.GameMessageCount--;
                    GameControl.GameMessage = false;
                    Reset();
                    if (GameControl.GameMessageCount <= 0)
                    {
                        Destroy(gameObject);
                    }
                }
                // This timer counts down only on settled frames. After 3 s it flips the target
                // once, so she slides back out to x 600 while the balloon remains.
                if(timer > 0.0f)
                {
                    timer -= Time.deltaTime;
                    if(timer <= 0.0f)
                    {
                        if (target == pointA)
                        {
                            target = pointB;
                        }
                        else
                        {
                            target = pointA;
                        }
                    }
                }
            }
        }
    }
}
