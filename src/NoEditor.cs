/*
 * Clears GameControl.usingEditor as soon as the object wakes.
 */
using UnityEngine;

public class NoEditor : MonoBehaviour 
{	
	void Awake()
	{
		GameControl.usingEditor = false;
	}
}
