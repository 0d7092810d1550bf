/*
 * Holds the board's visual prefabs; JMFUtils.vm points at it once it wakes.
 */
using UnityEngine;

public class VisualManager : MonoBehaviour
{
	public GameObject scoreHUD;

	void Awake()
	{
		JMFUtils.vm = this;
	}
}
