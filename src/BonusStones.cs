/*
 * Shows one sprite from the stones array on the SpriteRenderer, or hides the renderer for a
 * negative skin; setting CurrentSkin clears init, so Update applies the new skin.
 */
using UnityEngine;

public class BonusStones : MonoBehaviour {

	public Sprite[] stones;
	public SpriteRenderer render;

	int currentSkin = 3;
	public int CurrentSkin
	{
		get{return currentSkin;}
		set {init = false;currentSkin = value ;}
	}
	bool init = false;
	// Use this for initialization
	void Start () {
		render = GetComponent<SpriteRenderer>();
	}

	// Update is called once per frame
	void Update () {
		if (!init) {
						SetStone (currentSkin);
				}
	}

	public void SetStone(int skin){
		// SetStone can be called before Start has run.
		if(render == null){
			render = GetComponent<SpriteRenderer>();
		}
		if(skin >=0){
			render.sprite = stones[skin];
			render.enabled = true;
		} else{
			render.enabled = false;
		}
	}

}
