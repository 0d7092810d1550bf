/*
 * Shows one order line as a check or cross icon plus a count/order text where only the count is
 * colored, green once count reaches order.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderMark : MonoBehaviour
{

    public Image done;
    public Image fail;
    public Text result;

    // Use this for initialization
    void Start()
    {
        done.sprite = GameControl.orderMarkGood;
        fail.sprite = GameControl.orderMarkBad;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Set(int count, int order)
    {
        // E.g. Set(3, 5) shows the cross and a red 3 followed by /5.
        bool isDone = count >= order;
        done.enabled = isDone;
        fail.enabled = !isDone;
        result.text = openTag(isDone) + count.ToString() + closeTag() + "/" + order.ToString();
    }


    string openTag(bool done)
    {
        string color = done ? "00ff00ff" : "ff0000ff";
        return "<color=#" + color + ">";
    }
    string closeTag()
    {
        return "</color>";
    }
}
