/*
 * Fills this object's Text with the store price string for a golden product, either at Start or
 * whenever Set is called with another product.
 */
using UnityEngine;
using UnityEngine.UI;

/*
	-   Muestra el precio de un item
*/
public class ShowProductPrice : MonoBehaviour {

	// Que precio se mostrara ( tipo de compra de apertura )
	public GameControl.goldenType productToShow = GameControl.goldenType.None;

	private Text text;
	private int fontSize;

	// Use this for initialization
	void Start () 
	{
		Set(productToShow);
	}

	/*
		Obtiene el texto en su componente
		Directo del strore
	*/
	public void Set(GameControl.goldenType product)
	{
		productToShow = product;

		text = GetComponent<Text>();
		
		// Obtiene el componente de texto
		// En caso de estar activo la muestra, y no es tipo de compra de apertura
		if (text != null && productToShow != GameControl.goldenType.None)
		{
			string value = GameControl.shop.productPrice(productToShow);
			// An empty price string leaves the text unchanged.
			if (value.Length > 0)
			{
				if (fontSize == 0) fontSize = text.fontSize;
				text.fontSize = fontSize;
				// Reducir el tamaño del precio en caso de ser demasiado largo
				if ( value.Length > 7 )
				{
					// Each character past 7 removes 2 points of font size, up to 16 in all; for
					// example, a 10-character price loses 6. The reduction is taken from the
					// size the text had at the first price, so repeated calls to Set do not add up.
					text.fontSize -= Mathf.Clamp(2 * (value.Length-7) , 0, 16);
				}
				text.text = value;
			}
		}
	}
	
	void Update ()
	{
	}
}
