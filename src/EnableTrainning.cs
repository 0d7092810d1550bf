/*
 * Switches a training button between two looks based on SackOfSeeds.IsInTranning. While training,
 * enableAnim and the child named "Image" are shown; otherwise the text is shown. Start sets the
 * first look, and Update switches the look only when the state changes. Update also deactivates
 * the whole object once training is no longer available.
 */
using UnityEngine;

public class EnableTrainning : MonoBehaviour
{
    public GameObject enableAnim;
    UnityEngine.UI.Button bt;
    UnityEngine.UI.Text text;
    UnityEngine.UI.Image image;

    void Start()
    {
        bt = GetComponent<UnityEngine.UI.Button>();
        UnityEngine.UI.Image[] images = gameObject.GetComponentsInChildren<UnityEngine.UI.Image>();
        foreach(UnityEngine.UI.Image i in images)
        {
            // If several child images share that name, the last one found wins.
            if(i.gameObject.name == "Image")
            {
                image = i;
            }    
        }
        text = gameObject.GetComponentInChildren<UnityEngine.UI.Text>();
        if (SackOfSeeds.IsInTranning)
        {
            enableAnim.SetActive(true);
            text.gameObject.SetActive(false);
            image.gameObject.SetActive(true);
        }
        else
        {
            enableAnim.SetActive(false);
            text.gameObject.SetActive(true);
            image.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Deactivating stops later Update calls, so the button stays hidden unless something
        // reactivates it. The checks below still run for this frame.
        if (!SackOfSeeds.TranningEnable)
        {
            gameObject.SetActive(false);
        }
        // Comparing with enableAnim.activeSelf means the switch happens only on a state change,
        // not every frame.
        if (SackOfSeeds.IsInTranning && !enableAnim.activeSelf)
        {
            enableAnim.SetActive(true);
            text.gameObject.SetActive(false);
            image.gameObject.SetActive(true);
        }
        if (!SackOfSeeds.IsInTranning && enableAnim.activeSelf)
        {
            enableAnim.SetActive(false);
            text.gameObject.SetActive(true);
            image.gameObject.SetActive(false);
        }
    }
}
