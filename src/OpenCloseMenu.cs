/*
 * Toggles a menu: the image shows the closed state, and the button group appears after a short
 * delay when opening. The image hides again after a delay when closing. Open and close are
 * blocked, and an open menu is hidden, once GameControl.gameEnd is set.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Open or close a menu.
/// </summary>
public class OpenCloseMenu : MonoBehaviour
{

	public Sprite closed;
	public Sprite opened;
	public bool isOpen;

	Image menu;

	public GameObject buttons;

	float openTimer, closeTimer;
	float openTime = 0.01f, closeTime = 0.01f;

	void Awake ()
	{

	}

	void Start ()
	{
		menu = GetComponent<Image>();
		// The menu starts with both the image and the buttons hidden.
		Hide();
	}

	void Update ()
	{
		if (openTimer > 0f)
		{
			openTimer -= Time.deltaTime;

			if (openTimer < 0f)
			{
				openTimer = 0f;
				Open();
			}
		}

		if (closeTimer > 0f)
		{
			closeTimer -= Time.deltaTime;

			if (closeTimer < 0f)
			{
				closeTimer = 0f;
				Hide();
			}
		}

		// Also hides a menu whose opening delay is still running, since isOpen is already true
		// then.
		if (GameControl.gameEnd && isOpen)
		{
			Hide();
		}
	}
	
	public void OpenClose()
	{
		if (GameControl.gameEnd)
		{
			return;
		}

		if (isOpen)
		{
			closeTimer = closeTime;
			ShowClosed();
			isOpen = false;
		}
		else
		{
			openTimer = openTime;
			// Both branches first show the closed image with no buttons; the timers above later
			// either reveal the buttons or hide the image.
			ShowClosed();
			isOpen = true;
		}
	}
	
	private void Open ()
	{
		isOpen = true;
		buttons.SetActive(true);
	}

	private void ShowClosed ()
	{
		isOpen = false;
		menu.enabled = true;
		buttons.SetActive(false);
	}

	private void Hide()
	{
		isOpen = false;
		menu.enabled = false;
		buttons.SetActive(false);
	}
}
