using UnityEngine;

public class DestroyAfterAnimation : MonoBehaviour {

	public float delay = 1;

	// Use this for initialization
	void Start () {
		Destroy (this.gameObject, delay);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
