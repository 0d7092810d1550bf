/*
 * Shows the game-failed windows after a delay. Awake takes the root object as the fail dialog,
 * finds its GameFailWindow child, and styles levelInfo with GameControl's font and outline
 * settings.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class NoMoreMovesDialog : MonoBehaviour {
	
	public Text levelInfo;

	public GameObject FailDialog;
	public GameObject FailOtherDialog;

	void Awake () 
	{
		FailDialog = gameObject.transform.root.gameObject;
		GameFailWindow FailWindow = FailDialog.GetComponentInChildren<GameFailWindow> ();
		FailOtherDialog = FailWindow.gameObject;
		levelInfo.color = GameControl.fontColor;
		levelInfo.fontSize = 48;
		Outline outline = levelInfo.gameObject.AddComponent<Outline> ();
		outline.effectColor = GameControl.outlineColor;
		outline.effectDistance = GameControl.outlineDistance;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowFailDialog(float time)
	{
		StartCoroutine (ShowFailDialogDelay (time));
		
	}

	IEnumerator ShowFailDialogDelay(float time)
	{
		// If this object is deactivated during the wait, the coroutine stops and the fail windows
		// are not shown.
		yield return new WaitForSeconds (time);
		
		FailDialog.SetActive (true);
		FailOtherDialog.SetActive (true);
		GameControl.blockPieceMovement = true;
		gameObject.SetActive (false);
	}

	public void Restart()
	{		
	}
}
