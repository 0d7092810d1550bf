/*
 * Shows either the normal or the gold child object, chosen by isGold at Start or by calls to
 * SetNormal and SetGold.
 */
using UnityEngine;

public class MatchControl : MonoBehaviour
{

	public GameObject normal;
	public GameObject gold;

	public bool isGold; 

	/// <summary>
	/// Controlls match state
	/// </summary>

	void Start ()
	{
		if (isGold)
		{
			SetGold();
		}
		else
		{
			SetNormal();
		}
	}
	
	void Update ()
	{
		
	}

	public void SetNormal()
	{
		isGold = false;
		normal.SetActive(true);
		gold.SetActive(false);
	}

	public void SetGold()
	{
		isGold = true;
		normal.SetActive(false);
		gold.SetActive(true);
	}
}
