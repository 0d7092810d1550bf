/*
 * Switches a group of child sprites and animators on or off together, starting hidden; the second
 * Show overload also sets every renderer's sortingOrder.
 */
using UnityEngine;

public class GlowControl : MonoBehaviour {

	SpriteRenderer[] renders;

	Animator[] anims;

	/// <summary>
	/// Children are collected only once, here, so ones added later are not affected by Show.
	/// </summary>
	void Awake(){
		renders = gameObject.GetComponentsInChildren<SpriteRenderer>();
		anims = gameObject.GetComponentsInChildren<Animator>();
	}

	// Use this for initialization
	void Start () {
	
		Show (false);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show(bool state){

		foreach (SpriteRenderer renderer in renders) {

		renderer.enabled = state;

		}
		foreach (Animator anim in anims) {
			anim.enabled = state;
		}


	}

	public void Show(bool state, int layer){

		foreach (SpriteRenderer renderer in renders) {
			
		
			 if (state){
				renderer.enabled =true;
				renderer.sortingOrder =layer;
			}else {
				renderer.sortingOrder =layer;
				renderer.enabled = false;
			}
			
		}
		foreach (Animator anim in anims) {
			anim.enabled = state;
		}
		
		
	}

	

}
