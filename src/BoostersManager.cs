using UnityEngine;

public class BoostersManager : MonoBehaviour {

	GameManager gm;

	// Use this for initialization
	void Start () {
		GameManager manager = JMFUtils.gm;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
