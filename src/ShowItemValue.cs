/*
 * Once at start, writes the value that GameControl reports for the chosen item type into this
 * object's Text, and can first set the font size.
 */
using UnityEngine;
using UnityEngine.UI;

/*
	-   Muestra informacion del perfil
*/
public class ShowItemValue : MonoBehaviour {

	// Muestra el conjunto de items
	public GameControl.itemType productToShow = GameControl.itemType.None;
	/// <summary>
	/// fontSize is applied only when changeFontSize is true.
	/// </summary>
	public bool changeFontSize = false;
	public int fontSize = 36;

	private Text text;

	// Use this for initialization
	void Start () 
	{
		text = GetComponent<Text>();

		// Obtiene el componente de texto
		// En caso de estar activo la muestra, y no es tipo de compra de apertura
		if (text != null && productToShow != GameControl.itemType.None)
		{
			string value = GameControl.GetItemValue(productToShow).ToString();
			if ( changeFontSize == true )
			{
				text.fontSize = fontSize;
			}
			text.text = value;
		}
	}
	
	void Update ()
	{
	}
}
