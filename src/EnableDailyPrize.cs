/*
 * Each frame, enables the attached button only while Timers.DailyPrizeEnable is true.
 */
using UnityEngine;

public class EnableDailyPrize : MonoBehaviour
{
    UnityEngine.UI.Button bt;

    void Start()
    {
        bt = GetComponent<UnityEngine.UI.Button>();
    }

    void Update()
    {
        bt.interactable = Timers.DailyPrizeEnable;
    }
}
