/*
 * A component whose Awake, Start and Update are empty, so adding it to an object changes no state.
 */
using UnityEngine;

/// <summary>
/// Handle the state of local notifications.
/// </summary>
public class Notifications : MonoBehaviour
{
	void Awake ()
	{
		
	}
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
			
	}
}
