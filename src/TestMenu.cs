/*
 * Shows or hides this object once at start, according to GameControl.EnableTestMenu.
 */
using UnityEngine;
using UnityEngine.UI;

/*
	- Muestra el menu de pruebas solo si esta habilitado
*/
public class TestMenu : MonoBehaviour {



	// Use this for initialization
	void Start () 
	{
		gameObject.SetActive(GameControl.EnableTestMenu);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
