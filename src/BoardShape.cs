using UnityEngine;

public class BoardShape : MonoBehaviour {
	public GameObject TopSoil;
	public GameObject Side;
	public GameObject Back;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
