/*
 * Slides a UI panel into place and lets it spring to rest. Start offsets the panel by its own
 * height, and Update shrinks that offset at speed times height per second, handing over to
 * CoilEffect at zero. Close negates speed, so the same branch grows the offset until it passes the
 * height; the panel is then reset, and it or its parent is deactivated. The start flag plays the
 * open sound on the first active frame after each reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bounce : MonoBehaviour {
	
	public bool test = false;
	public bool useParent = true;
	public float speed = 3f;
	public float range = 0.035f;
	public float smoothTime = 0.015f;
	public float drag = 0.3f;
	
	bool start = true;

	float yVelocity;
	float finalPosition;
	float top;
	float current;
	float posStart;
	float posEnd;

	// Use this for initialization
	void Start () {
		
		RectTransform rect = gameObject.GetComponent<RectTransform>();
		
		finalPosition = rect.localPosition.y;

		top = rect.rect.height;
		current = top;
				SetLevel (top);
				posStart = 0f;
				posEnd = range*top;
	}
	
	// Update is called once per frame
	void Update () {

		
		if (gameObject.activeInHierarchy) {
				if (start) {
						GameControl.audioPlayer.panelOpenClose.play ();
						SetLevel (current);
						start = false;
				} else if (current > top) {
						current = top;
						SetLevel (top);
						posStart = 0f;
						posEnd = range * top;
						speed *= -1f;
					
					
						start = true;
						if (useParent)
								gameObject.transform.parent.gameObject.SetActive (false);
						else
								gameObject.SetActive (false);
			

				} else if (current > 0f) {
						current -= speed * top * Time.deltaTime;
						SetLevel (current);
				} else {
						current = 0f;
						CoilEffect ();
				}

		}


	}

	public void Restart(){
		current = top;
		SetLevel (top);
		posStart = 0f;
		posEnd = range*top;
		start = true;
	}
	
	/// <summary>
	/// Springs around the rest point with shrinking swings: each time SmoothDamp settles, the new
	/// target is the previous start times drag. With top 400 and range 0.035, the targets run 14,
	/// 0, 4.2, 0, 1.26 and onward, and the motion stops once start and target differ by less than
	/// 0.1.
	/// </summary>
	void CoilEffect(){
		if (Mathf.Abs (posStart - posEnd) < 0.1f) {
						if(test)
							Start ();
						return;
				}
		float levele = Mathf.SmoothDamp (GetLevel (), posEnd, ref yVelocity, smoothTime);
		if (Mathf.Abs (yVelocity) > 0.1f) {			
			SetLevel(levele);		
		} else {
			float temp = posStart;
			posStart = posEnd;
			posEnd = temp*drag;

		}
	}


	
	float GetLevel(){

		RectTransform rect = gameObject.GetComponent<RectTransform>();

		return rect.localPosition.y - finalPosition;
	
	
	}
	
	void SetLevel(float y){
		
		RectTransform rect = gameObject.GetComponent<RectTransform>();
		
		Vector3 pos = rect.localPosition;
		
		pos.y = finalPosition + y;
		rect.localPosition = pos;


		
	}

	public void Close(){
		GameControl.audioPlayer.panelClose.play();
		// A small positive offset sends Update into the sliding branch rather than CoilEffect, and
		// the negated speed makes the offset grow toward top.
		current = 0.01f;
		speed *= -1;
		GameControl.disableMapDrag = false;
		gameObject.BroadcastMessage("OnClose",SendMessageOptions.DontRequireReceiver);
	}

}
