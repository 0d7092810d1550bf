/*
 * Moves an object back and forth along a shrinking path: after a start delay it eases the local Y
 * position, the UI anchored Y or the Z rotation toward one bound, then flips to the other bound
 * scaled by drag until the swing is small. Start records the rest value and the bounds, and Update
 * runs the delay, the swings in CoilEffect and an optional timed fade-out that destroys the
 * object. GetLevel and SetLevel read and write the offset from the rest value, and both test
 * bounce before useAsUI, so useAsUI only applies when bounce is off.
 */
using UnityEngine;

public class Animate : MonoBehaviour {
	
	// script properties
	public bool useAsUI = false; //use UI instead of sprite - must have a container like a sprite/image as the parent
	public bool initalAsCenter = false; //slides up and down around the center point - otherwise using bounds for up and down
	public bool useChild = false; //use sprite from a child - must ahve a sprite at root
	public bool run = true; //use this to start/stop the script from another script
	public bool bounce = true; //otherwise rotate.
	public bool cicle = true; //keep running
	public float repeateTime = 10f;
	public float fadeTime = 0f;
	float fadeOut = 2f;
	float fadeOutTimer = 0;
	float repeateTimer;

	public float speed = 3.0F;
	public float range = 0.5F;
	
	float yVelocity = 0.0F;	
	float initialPosition;	
	float current;
	float posStart;
	float posEnd;
	public float smoothTime = 0.015f;
	public float drag = 0.3f;
	SpriteRenderer sprite;
	
	float height;
	float width;
	bool start = true;
	
	// Use this for initialization
	void Start () {
		sprite = (useChild)?GetComponentInChildren<SpriteRenderer> ():GetComponent<SpriteRenderer> ();
		if(bounce){
			initialPosition = gameObject.transform.localPosition.y;
		}else if(useAsUI){
			initialPosition = this.GetComponent<RectTransform>().anchoredPosition3D.y;
		}else{
			initialPosition = gameObject.transform.rotation.eulerAngles.z;
		}
		current = 0f;
		if (sprite != null) {
			height = sprite.sprite.bounds.size.y;
			width = sprite.sprite.bounds.size.x;
		}
		// Bounds are offsets from the rest value, and with a sprite the range is a fraction of its
		// height. Example with no sprite and range 0.5: centred gives -0.25 to 0.25, otherwise 0
		// to 0.5.
		if (initalAsCenter) {
			if(sprite != null){
				posStart = initialPosition - ((range*height) / 2);
				posEnd = initialPosition + ((range*height) / 2);
			}else{
				posStart = initialPosition - (range / 2);
				posEnd = initialPosition + (range / 2);
			}
		} else {
			if(sprite != null){
				posStart = 0;
				posEnd = range*height;
			}else{
				posStart = 0;
				posEnd = range;
			}
		}
		// Start delay is 0.1 s for UI, a random 0.5 to repeateTime s when cycling, and none
		// otherwise.
		if (useAsUI) {
			repeateTimer = 0.1f;
		} else if (cicle) {
			repeateTimer = Random.Range (0.5f, repeateTime);
		} else {
			repeateTimer = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!run) {
			return;
		}
		if (start) {
			if(repeateTimer > 0){
				repeateTimer -= Time.deltaTime;
			}else{
				
				// current stays 0, so this snaps the object to its rest value before the swings
				// begin.
				SetLevel(current);
				start = false;
			}
		} else {
			CoilEffect();
		}

		if (fadeTime > 0) {
			fadeTime -= Time.deltaTime;
			if(fadeTime <= 0){
				fadeOutTimer = fadeOut;
			}
		}
		// Alpha falls linearly from 1 to 0 over fadeOut (2 s), so with 1.5 s left it is 0.75. A
		// fadeTime of 0 never starts the fade.
		if (fadeOutTimer > 0) {
			fadeOutTimer -= Time.deltaTime;
			if(fadeOutTimer <= 0){
				Destroy(this.gameObject);
			}else{
				Color c = sprite.color;
				c.a = fadeOutTimer / fadeOut;
				sprite.color = c;
			}
		}
	}

	void CoilEffect(){
		if (cicle) {
			// Once the span between the bounds drops under 0.1, the object goes back to waiting
			// repeateTime seconds in Update.
			if (Mathf.Abs (posEnd - posStart) < 0.1f) {
					start = true;
					repeateTimer = repeateTime;
			}
		}
		float newVal = 0;
		if (bounce) {
			newVal = Mathf.SmoothDamp(GetLevel(), posEnd, ref yVelocity, smoothTime);
		} else if (useAsUI) {
			newVal = Mathf.SmoothDamp (GetLevel(), posEnd, ref yVelocity, smoothTime);
		} else {
			newVal = Mathf.SmoothDampAngle(GetLevel(), posEnd, ref yVelocity, smoothTime);		
		}
		// When SmoothDamp's velocity has nearly died out, the target flips: the old end becomes
		// the start, and the old start times drag becomes the new end. Example, centred, range
		// 0.5, drag 0.3: the ends go 0.25, -0.075, 0.075, -0.0225, and at that point the span of
		// 0.0975 is under 0.1.
		if (Mathf.Abs(yVelocity) > 0.1f) {
			SetLevel(newVal);					
		} else {
			float temp = posStart;
			posStart = posEnd;
			posEnd = temp * drag;
		}
	}
	
	float GetLevel(){
		if (bounce) {
			return (gameObject.transform.localPosition.y-initialPosition);
		} else if (useAsUI) {
			return (this.GetComponent<RectTransform>().anchoredPosition3D.y-initialPosition);
		} else {
			Vector3 r = gameObject.transform.rotation.eulerAngles;
			return (r.z-initialPosition);
		}
	}

	/// <summary>
	/// Stops the motion and puts the object back at its rest value.
	/// </summary>
	public void Reset(){
		run = false;
		SetLevel (0);
	}
	
	void SetLevel(float y){
		if (bounce) {
			Vector3 newPosition = gameObject.transform.localPosition;
			newPosition.y = (initialPosition+y);
			gameObject.transform.localPosition = newPosition;
		} else if (useAsUI) {
			Vector3 newPosition = this.GetComponent<RectTransform>().anchoredPosition3D;
			newPosition.y = (initialPosition+y);
			this.GetComponent<RectTransform>().anchoredPosition3D = newPosition;
		} else {
			Vector3 r = gameObject.transform.rotation.eulerAngles;
			r.z = initialPosition+y;
			gameObject.transform.eulerAngles = r;
		}

	}
}
