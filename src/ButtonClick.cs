/*
 * Plays a click sound, chosen per button, through GameControl's audio player whenever the Button
 * on the same object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClick : MonoBehaviour {

	Button bt;
	public enum clickSound
	{
		none = 0,
		normal = 1,
		wood = 2,
		gold = 3
	}

	public clickSound sound = clickSound.normal;

	void Awake(){
		bt = GetComponent<Button> ();
		if (bt != null) {
			bt.onClick.AddListener(() => { playSound(); });
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The none value matches no case, so nothing plays.
	/// </summary>
	public void playSound(){
		switch (sound) {
		case clickSound.normal:
			GameControl.audioPlayer.buttonNormalClick.play ();
			break;
		case clickSound.wood:
			GameControl.audioPlayer.buttonWoodClick.play();
			break;
		case clickSound.gold:
			GameControl.audioPlayer.buttonGoldClick.play();
			break;
		}
	}
}
