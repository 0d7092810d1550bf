using UnityEngine;

public class EmptyHole : MonoBehaviour {
	public GameObject Top;
	public GameObject Bottom;
	public GameObject Right;
	public GameObject Left;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
