/*
 * Shows its Image only while the value sent through GameControl.onPowerChange parses to at least
 * showValue. It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitDetection : MonoBehaviour
{
	private Image image;
	public float showValue = 1.0f;

	void Start ()
	{
		image = GetComponent<Image> ();
		image.enabled = false;
		GameControl.onPowerChange += onPowerChanged;
	}

	void OnDestroy ()
	{
		GameControl.onPowerChange -= onPowerChanged;
	}

	void Update ()
	{

	}

	public void onPowerChanged (string value)
	{
		if (image != null) {
			if (float.Parse (value) >= showValue) {
				image.enabled = true;
			} else {
				image.enabled = false;
			}
		}
	}
}
