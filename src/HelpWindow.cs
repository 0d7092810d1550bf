/*
 * Pages through help screens whose header, content and button texts come from GameControl arrays,
 * with a logo sprite per page. Next and Back move one page and close the window past either end.
 * Close resets to the first page and hides the window, through a child Bounce when there is one.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpWindow : MonoBehaviour {

    public Text header;
    public Text content;
    public Text button;
    public Image image;
    public Sprite[] logos;

    private int index = 0;

    string[] headers = GameControl.helpHeaders;
    string[] contents = GameControl.helpContents;
    string[] buttons = GameControl.helpButtons;

    void Start()
    {
        header.text = headers[index];
        content.text = contents[index];
        button.text = buttons[index];
        image.sprite = logos[index];

        // The texts are filled before the window hides itself, so it opens showing page 0.
        gameObject.SetActive(false);
    }

    void Update()
    {
	
	}

    public void Next()
    {
        index ++;

        // Past the last page, the index wraps to 0 and the window closes, so page 0 is already
        // loaded for the next opening.
        if (index >= headers.Length)
        {
            index = 0;

            Bounce bounce = gameObject.GetComponentInChildren<Bounce>();
            if (bounce != null) bounce.Close();
            else gameObject.SetActive(false);
        }
        
        header.text = headers[index];
        content.text = contents[index];
        // logos may be shorter than the text arrays; pages beyond its length keep the previous
        // sprite.
        if(index < logos.Length) image.sprite = logos[index];
        button.text = buttons[index];
    }

    public void Back()
    {
        index --;

        // Going back from page 0 stays on page 0 and closes the window.
        if (index < 0)
        {
            index = 0;

            Bounce bounce = gameObject.GetComponentInChildren<Bounce>();
            if (bounce != null) bounce.Close();
            else gameObject.SetActive(false);
        }

        header.text = headers[index];
        content.text = contents[index];
        if(index < logos.Length) image.sprite = logos[index];
        button.text = buttons[index];
    }

    public void Close()
    {
        index = 0;

        header.text = headers[index];
        content.text = contents[index];
        if(index < logos.Length) image.sprite = logos[index];
        button.text = buttons[index];

        Bounce bounce = gameObject.GetComponentInChildren<Bounce>();
        if (bounce != null) bounce.Close();
        else gameObject.SetActive(false);
    }
}
