/*
 * Fades every SpriteRenderer, Image and Text on the object and its children. After Delay seconds
 * of being active, alpha drops linearly to 0 over Disolve seconds. Reset restores full opacity and
 * restarts the timer.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour {
	public float timer;
	public float delay = 4.0f;
	public float destroy = 6.0f;
	public float disolve = 6.0f;
	public float alpha = 1.0f;
	public bool enable = true;

	public float Delay{
	get{ return delay;}
	set{ delay = value;}
	}
	public float DestroyAfter{
		get{ return destroy;}
		set{ destroy = value;}
	}
	public float Disolve{
		get{ return disolve;}
		set{ disolve = value;}
	}
	public bool Active{
		get{ return enable;}
		set{ enable = value;}
	}

	// Use this for initialization
	void Start () {
	}

	public void Reset(){
		timer = 0f;
		alpha = 1.0f;
		Active = true;
		// Components are looked up on each call, so children added later are also reset.
		// GetComponentsInChildren includes this object but skips inactive children.
		SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer s in sr){
			Color c = s.color;
			c.a = alpha;
			s.color = c;
		}

		UnityEngine.UI.Image[] ui = GetComponentsInChildren<UnityEngine.UI.Image>();
		foreach(UnityEngine.UI.Image s in ui){
			Color c = s.color;
			c.a = alpha;
			s.color = c;
		}

		UnityEngine.UI.Text[] txt = GetComponentsInChildren<UnityEngine.UI.Text>();
		foreach(UnityEngine.UI.Text s in txt){
			Color c = s.color;
			c.a = alpha;
			s.color = c;
		}
	}

	// Update is called once per frame
	void Update () {
		if (gameObject.activeSelf) {
			timer += Time.deltaTime;
			if (timer >= Delay) {
				// Example with Delay 4 and Disolve 6: at timer 7, alpha is (6 - 3) / 6 = 0.5, and
				// it clamps to 0 from timer 10 on.
				alpha = Mathf.Clamp((Disolve - (timer - Delay)) / Disolve, 0.0f, 1.0f);
				SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer>();
				foreach(SpriteRenderer s in sr){
					Color c = s.color;
					c.a = alpha;
					s.color = c;
				}

				UnityEngine.UI.Image[] ui = GetComponentsInChildren<UnityEngine.UI.Image>();
				foreach(UnityEngine.UI.Image s in ui){
					Color c = s.color;
					c.a = alpha;
					s.color = c;
				}

				UnityEngine.UI.Text[] txt = GetComponentsInChildren<UnityEngine.UI.Text>();
				foreach(UnityEngine.UI.Text s in txt){
					Color c = s.color;
					c.a = alpha;
					s.color = c;
				}

				if (timer >= DestroyAfter) {
					Active = false;
				}
			}
		}
	}
}
