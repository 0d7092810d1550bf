/*
 * Each frame, pins the attached Slider at 0.1 until one frame finds it at exactly 1; after that it
 * leaves the slider alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour {
	bool init = true;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(init)
		{
			if( gameObject.GetComponent<Slider>().value == 1.0f) 
			{
				init= false;
				gameObject.GetComponent<Slider>().value = 0;
			}
			gameObject.GetComponent<Slider>().value = 0.1f;
		}

	}
}
