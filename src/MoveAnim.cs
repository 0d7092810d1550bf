/*
 * Moves the object across x and y toward Target and can ease scale and rotation at the same time.
 * Progress perc rises by Speed per second, so Speed 2 covers the full step in half a second.
 * Motion continues while perc is at most Reach, which carries it past the target when Reach is
 * above 1.
 */
using UnityEngine;

public class MoveAnim : MonoBehaviour {

	public Vector3 Target{
		get{ return target;}
		set{ target = value;}
	}

	public float Reach{
		get{ return reach;}
		set{ reach = value;}
	}



	public bool isAtTarget{
		get{ return perc >= 1f;}
	}

	public Vector3 TargetScale{
		get{ return targetScale;}
		set{ 
			originalScale = transform.localScale; 
			targetScale = value;
			animateScale |=  (originalScale != targetScale);
		}
	}

	public Vector3 TargetRotation{
		get{ return targetRotation;}
		set{ 
			originalRotation = transform.rotation.eulerAngles; 
			targetRotation = value;
			// Rotation sets the same animateScale flag as TargetScale, so both interpolations run
			// together; Init clears the flag, so set these properties after Init.
			animateScale |=  (originalRotation != targetRotation);
		}
	}

	public float Speed{
		get{ return speed;}
		set{ speed = value;}
	}


	Vector3 target = Vector3.zero;
	Vector3 step = Vector3.zero;
	Vector3 targetScale;
	Vector3 targetRotation;
	float speed = 1f;
	float reach = 1f;
	bool animateScale = false;

	float perc;
	float distance;

	Vector3  originalRotation;
	Vector3  originalScale;

	// Use this for initialization
	void Start () {
		step = target - transform.position;
		step.z = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (perc <= reach) {
						Vector3 pos = transform.position;
						pos += speed * step * Time.deltaTime;
						perc += speed * Time.deltaTime;
						transform.position = pos;
						if (animateScale) {
								transform.localScale = Vector3.Lerp (originalScale, TargetScale, perc);
								transform.eulerAngles = Vector3.Lerp (originalRotation, targetRotation, perc);
						}
				}
	}

	public void Init(Vector3 tg, float sp){

		Target = tg;
		Speed = sp;

		step = target - transform.position;
		step.z = 0f;
		perc = 0f;

		animateScale = false;
	}
}
