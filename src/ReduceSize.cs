/*
 * Sets scale 2.5 once 1.7 s have passed after Start or after NormalSize, which sets scale 7 and
 * restarts the countdown.
 */
using UnityEngine;

public class ReduceSize : MonoBehaviour {
	private float animTimer;
	private float animTime = 1.7f;



	// Use this for initialization
	void Start () {
		animTimer = animTime;
	
	}
	
	// Update is called once per frame
	void Update () {
		if (animTimer > 0f) {
						animTimer -= Time.deltaTime;
						// SmallSize runs only on the frame the timer crosses zero.
						if (animTimer < 0f) {
								animTimer = 0f;
								SmallSize ();
						}
				}
	
	}

	public void NormalSize(){
		this.transform.localScale = 7f*Vector3.one;
		animTimer = animTime;
	}

	public void SmallSize(){
		this.transform.localScale = 2.5f*Vector3.one;
	}
}
