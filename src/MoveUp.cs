/*
 * After Delay seconds, floats the object upward at Speed times the board size per second and fades
 * every child sprite and text to transparent over Disolve seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveUp : MonoBehaviour {

	public float Speed{
		get{ return speed;}
		set{ speed = value;}
	}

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

	float timer;
	float delay = 3f;
	float speed = 1f;
	float destroy = 6f;
	float disolve = 6f;

	// Use this for initialization
	void Start () {

		// The lifetime is scheduled only once, here, so DestroyAfter must be set before Start
		// runs.
		Destroy (gameObject, DestroyAfter);
	}
	
	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;

		if (timer >= Delay) {
				Vector3 pos = transform.position;
				pos += speed *JMFUtils.gm.size* Vector3.up * Time.deltaTime;
				transform.position = pos;

			SpriteRenderer[] renders = GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer r in renders) {
				Color c = r.color;
				// With Delay 3 and Disolve 6, alpha is 0.5 at 6 s and reaches 0 from 9 s on.
				c.a = Mathf.Clamp((Disolve+delay - timer)/Disolve,0f,1f);
				r.color = c;
			}
			Text[] texts = GetComponentsInChildren<Text>();
			foreach (Text t in texts) {
				Color c = t.color;
				c.a = Mathf.Clamp((Disolve+delay - timer)/Disolve,0f,1f);
				t.color = c;
			}
		}
	
	}
}
