/*
 * Once StartMove is called, eases the object back and forth between two points with no end.
 */
using UnityEngine;

public class HandMovement : MonoBehaviour {

	public Vector3 pointA;
	public Vector3 pointB;
	public float triggerSpeed = 0.1f;
	public float smoothTime = 0.3f;


	Vector3 target;
	Vector3 velocity = Vector3.zero;
	bool startMove = false;

	// Use this for initialization
	void Start () {
	
	}
	
	public void StartMove(Vector3 ptA, Vector3 ptB){
	
		pointA = ptA;
		pointB = ptB;
		transform.position = pointA;
		target = pointB;
		startMove = true;


	}
	// Update is called once per frame
	void Update () {

		if (startMove) {
						transform.position = Vector3.SmoothDamp (transform.position, target, ref velocity, smoothTime);

						// The turnaround depends on speed, not distance: when SmoothDamp has
						// nearly settled on the target, the other point becomes the target.
						if (Mathf.Abs (velocity.magnitude) < triggerSpeed) {
								if (target == pointB) {
										target = pointA;
								} else {
										target = pointB;
								}
						}
		
			}
	}
}
