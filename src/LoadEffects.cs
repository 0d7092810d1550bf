/*
 * On Start, copies the inspector-assigned sprites, effect prefabs and font into GameControl's
 * static fields for other code to read.
 */
using UnityEngine;

public class LoadEffects : MonoBehaviour {

	public Sprite glossyFront;
	public Sprite glossyBack;
	public GameObject removesEffect;
	public GameObject flyingNumberEffect;
	public Font numberFont;
	public Sprite[] badges;
	public Sprite orderMarkGood;
	public Sprite orderMarkBad;
	// Use this for initialization
	void Start () {
		GameControl.glossyFront = glossyFront;
		GameControl.glossyBack = glossyBack;
		GameControl.removesEffect = removesEffect;
		GameControl.flyingNumberEffect = flyingNumberEffect;
		GameControl.numberFont = numberFont;
		// Badges are copied only when at least three are assigned; otherwise the three discount
		// badges in GameControl are left unchanged.
		if (badges.Length >= 3){
			GameControl.discount20Badge = badges[0];
			GameControl.discount40Badge = badges[1];
			GameControl.discount70Badge = badges[2];
		}
		GameControl.orderMarkGood = orderMarkGood;
		GameControl.orderMarkBad = orderMarkBad;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
