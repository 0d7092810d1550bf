using UnityEngine;
using UnityEngine.UI;


public class BackgroundToGray : MonoBehaviour {

	public Sprite grey;
	Image img;
	public Sprite original;
	
	// Use this for initialization
	void Start () {
		img = GetComponent<Image> ();
		original = img.sprite;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetGrey(){
		if (img != null) {
			img.sprite = grey;
		}
	}
	
	public void SetColor(){
		if (img != null) {
			img.sprite = original;
		}
	}
}
