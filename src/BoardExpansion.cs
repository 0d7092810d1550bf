using UnityEngine;

public class BoardExpansion : MonoBehaviour {
	
	public float drift;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}

	public void Expand(float dr){
	
		Vector3 pos = gameObject.transform.localPosition + Vector3.up*dr;
		gameObject.transform.localPosition = pos;
	
	}
}
