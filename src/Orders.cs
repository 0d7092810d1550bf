/*
 * Keeps the three product labels and check icons in step with the static GameControl counts while
 * order mode is on, and hides the panel otherwise. Start also registers the check icons as the
 * targets OrderManager flies collected pieces to. Update rewrites a label only when its count
 * differs from the copy cached in mCount, wCount or fCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class Orders : MonoBehaviour
{

    public GameObject orderPanel;
    public Text mineralOrder;
    public Text waterOrder;
    public Text fertilizerOrder;

    public Image mineralOK;
    public Image waterOK;
    public Image fertilizerOK;

    int wCount;
    int fCount;
    int mCount;

    // Use this for initialization
    void Start()
    {


        if (GameControl.useOrders)
        {
            orderPanel.SetActive(true);
            // Label format is colored count, slash, plain order, e.g. 2/5.
            mineralOrder.text = mineralsCount() + "/" + GameControl.mineralsOrder.ToString();
            waterOrder.text = watersCount() + "/" + GameControl.watersOrder.ToString();
            fertilizerOrder.text = fertilizersCount() + "/" + GameControl.fertilizersOrder.ToString();

            mCount = GameControl.mineralsCount;
            fCount = GameControl.fertilizersCount;
            wCount = GameControl.watersCount;

            // Icons start hidden even if an order is already met; Update re-evaluates one only
            // when its count changes.
            if (mineralOK != null)
            {
                GameControl.mineralsTarget = mineralOK.gameObject;
                mineralOK.enabled = false;

            }
            if (waterOK != null)
            {
                GameControl.waterTarget = waterOK.gameObject;
                waterOK.enabled = false;
            }

            if (fertilizerOK != null)
            {
                GameControl.fertilizersTarget = fertilizerOK.gameObject;
                fertilizerOK.enabled = false;
            }
        }
        else {
            orderPanel.SetActive(false);
        }


    }

    /// <summary>
    /// Green once the count reaches the order, red otherwise; e.g. 4 of 3 gives a green 4.
    /// </summary>
    string mineralsCount()
    {
        bool isDone = GameControl.mineralsCount >= GameControl.mineralsOrder;
        return openTag(isDone) + GameControl.mineralsCount.ToString() + closeTag();
    }

    string watersCount()
    {
        bool isDone = GameControl.watersCount >= GameControl.watersOrder;
        return openTag(isDone) + GameControl.watersCount.ToString() + closeTag();
    }

    string fertilizersCount()
    {
        bool isDone = GameControl.fertilizersCount >= GameControl.fertilizersOrder;
        return openTag(isDone) + GameControl.fertilizersCount.ToString() + closeTag();
    }


    string openTag(bool done)
    {
        // Unity rich-text color tag with RGBA hex, fully opaque.
        string color = done ? "00ff00ff" : "ff0000ff";
        return "<color=#" + color + ">";
    }
    string closeTag()
    {
        return "</color>";
    }

    // Update is called once per frame
    void Update()
    {
        if (GameControl.useOrders)
        {
            // Label, cache and icon change together, so an icon appears only when the new count
            // meets the order.
            if (mCount != GameControl.mineralsCount)
            {
                mineralOrder.text = mineralsCount() + "/" + GameControl.mineralsOrder.ToString();
                mCount = GameControl.mineralsCount;
                if (mineralOK != null)
                    mineralOK.enabled = GameControl.mineralsCount >= GameControl.mineralsOrder;
            }

            if (wCount != GameControl.watersCount)
            {
                waterOrder.text = watersCount() + "/" + GameControl.watersOrder.ToString();
                wCount = GameControl.watersCount;
                if (waterOK != null)
                    waterOK.enabled = GameControl.watersCount >= GameControl.watersOrder;
            }

            if (fCount != GameControl.fertilizersCount)
            {
                fertilizerOrder.text = fertilizersCount() + "/" + GameControl.fertilizersOrder.ToString();
                fCount = GameControl.fertilizersCount;
                if (fertilizerOK != null)
                    fertilizerOK.enabled = GameControl.fertilizersCount >= GameControl.fertilizersOrder;
            }
        }
    }

}
