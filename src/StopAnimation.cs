using UnityEngine;
using Spine;

public class StopAnimation : MonoBehaviour {

	public float timeToStop = 2f;
	private float stopTimer;
	private SkeletonAnimation anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<SkeletonAnimation>();
		stopTimer = timeToStop;
	}
	
	// Update is called once per frame
	void Update () {

		if (stopTimer > 0f) {
						stopTimer -= Time.deltaTime;
						
						if (stopTimer <= 0f){
							
							anim.loop = false;
							anim.state.ClearTracks();
							
						}
			
			}
	}
}
