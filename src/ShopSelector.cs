/*
 * Drives the seed shop windows and keeps their buttons in step with the sack, promise and
 * training-program state held in GameControl and SackOfSeeds. Awake registers this object as
 * GameControl.shopSelector. Start fills the window texts and prices, then hides every window.
 * Every frame, Update sets which buttons can be pressed. The Open methods restart the Bounce
 * animations and show one window in place of the others. The Buy methods work out a price and
 * charge the Account: on success they change the sack and close everything, and on failure they
 * open the golden store instead.
 */
using UnityEngine;
using UnityEngine.UI;

/*
	- Logica de la tienda
*/
public class ShopSelector : MonoBehaviour {

	public GameObject 	Shop; 				// Tienda
	public GameObject 	GetSeeds; 			// Ventana de fin de semillas
	public GameObject 	FreeSeeds; 			// Ventana de semillas gratis
	public GameObject 	ThanksSeeds; 		// Ventana de semillas de agradecimiento
	public GameObject 	TrainingProgram; 	// Ventana de programa de entrenamiento
	public SelectShopType 	GoldenStore; 	// Tienda de Leaves

	public Button freeButton;				// Boton de ultima promesa
	public Button sack8Button;				// Boton de saco de 8 semillas
	public Button sack10Button;				// Boton de saco de 10 semillas
	public Button tp20Button;		// Boton de Programa de entrenamiento 20 niveles
	public Button tp40Button;		// Boton de Programa de entrenamiento 40 niveles

	public Text tp20Text;			// Texto en boton de Programa de entrenamiento 20 niveles
	public Text tp40Text;			// Texto en boton de Programa de entrenamiento 40 niveles

	/// <summary>
	/// These three are found by child name in Start and stay null until then.
	/// </summary>
	private Text promisseText;				// Texto de promesa
	private Text promisseButton;				// Texto de promesa
	private Text promisseThanksText;		// Texto de Agradecimiento de promesa

	/*
		Asigna a si mismo como componente global ShopSelector
	*/
	void Awake()
	{
		GameControl.shopSelector = this;
	}
	
	/*
		Inicializa la tienda
	*/
	void Start () {
		// Obtiene los textos de la ventana de promesa
		Text[] texts = FreeSeeds.GetComponentsInChildren<Text>();
		// A field is set only if a child under FreeSeeds has exactly this name.
		foreach (Text text in texts)
		{
			if (text.name == "LevelText (1)")
				promisseText = text;
			else if (text.name == "Text (2)")
				promisseButton = text;
		}
		// Obtiene los textos de la ventana de promesa de agradecimeinto
		texts = ThanksSeeds.GetComponentsInChildren<Text>();
		foreach (Text text in texts)
		{
			if (text.name == "Text (1)")
				promisseThanksText = text;
		}

		// Establece los textos con informacion localizada
		promisseText.text = GameControl.promisseText[0];
		// Index 0 is the first of the promise texts; OpenPromisse later picks the index as 3 minus
		// the remaining Promisses.
		promisseThanksText.text = GameControl.promisseThanksText[0];
		promisseButton.text = GameControl.promisseButton[0];

		// Establece los textos con informacion localizada
		tp20Text.text = SackOfSeeds.tranningLevel20Text;
		tp40Text.text = SackOfSeeds.tranningLevel40Text;

		// Establece los precios en los botones
		sack8Button.GetComponentInChildren<Text>().text = GameControl.PriceOfSack8.ToString();
		sack10Button.GetComponentInChildren<Text>().text = GameControl.PriceOfSack10.ToString();

		// Windows are hidden only after their texts are collected, because GetComponentsInChildren
		// without includeInactive skips inactive objects, so FreeSeeds and ThanksSeeds must start
		// active in the scene.
		Shop.SetActive(false);
		GetSeeds.SetActive(false);
		FreeSeeds.SetActive(false);
		ThanksSeeds.SetActive(false);
	}
	
	/*
		Actualiza los botones activos o no
	*/
	void Update () {
		// (No es importante el cambio de estados, pero se actualizan por logica mas clara)
		// - El boton de Promesa esta activo si hay presas restantes y no hay promesa ya obtenida en el saco
		// - Los botones de sacos estan activo mientras el siguiente saco no se ha comprado
		// - Los botones de programas estan activos si no se ha comprado, y no se ha llegado al nivel del programa

		// Boton de promesa
		if (GameControl.Promisses <= 0)
			freeButton.interactable = false;
		// Promesa ya obtenida en el saco
		else if (SackOfSeeds.Current() >= SackOfSeeds.SackSize())
			freeButton.interactable = false;
		else
			freeButton.interactable = true;

		// Boton de sacos
		switch (SackOfSeeds.SackSize())
		{
		// Saco min
		case 8:
			// A sack of 8 still allows buying the 10 sack; a sack of 10 blocks both; any other
			// size enables both.
			sack8Button.interactable = false;
			sack10Button.interactable = true;
			break;
		// Saco intermedio
		case 10:
			sack8Button.interactable = false;
			sack10Button.interactable = false;
			break;
		// Saco max
		default:
			sack8Button.interactable = true;
			sack10Button.interactable = true;
			break;
		}

		// Boton de programas
		// programas comprados o principio de nivel extra (en este caso el jugador aun no ha llegado, es un intervalo inicial)
		if (SackOfSeeds.TranningLevel == SackOfSeeds.tranningLevel40 || GameControl.currentLevel > SackOfSeeds.tranningLevel40 )
		{
			// The first matching branch wins: once tranningLevel40 is bought or passed, neither
			// program stays available; once tranningLevel20 is, only the 40 program.
			tp20Button.interactable = false;
			tp40Button.interactable = false;
		}
		else if (SackOfSeeds.TranningLevel == SackOfSeeds.tranningLevel20 || GameControl.currentLevel > SackOfSeeds.tranningLevel20 )
		{
			tp20Button.interactable = false;
			tp40Button.interactable = true;
		}
		else
		{
			tp20Button.interactable = true;
			tp40Button.interactable = true;
		}
	}

	/*
		Reinicia todas las animaciones
	*/
	void Restart()
	{
		// Called before every window opens so the bounce animations replay; only Bounce components
		// on active objects are found.
		Bounce[] bounces = GetComponentsInChildren<Bounce>();
		foreach (Bounce bounce in bounces)
		{
			bounce.Restart();
		}
	}

	/*
		Abre la ventana de tienda
	*/
	public void OpenShop()
	{
		Restart();
		// With no seeds left, the GetSeeds window opens instead of the shop.
		if (SackOfSeeds.Current() > 0)
			Shop.SetActive(true);
		else
			GetSeeds.SetActive(true);
	}

	/*
		Obtiene el precio total del numero de semillas
	*/
	public int PriceOfSeeds(int seeds)
	{
		// For example, 3 seeds at a SeedsPrice of 5 give 15; zero or negative counts give 0, which
		// BuySeeds treats as nothing to buy.
		if (seeds > 0)
			return SackOfSeeds.SeedsPrice * seeds;
		else
			return (0);
	}

	/*
		Obtiene el precio del tamaño del saco
	*/
	public int PriceOfSack(int sack)
	{
		switch (sack)
		{
		case 8:
			return GameControl.PriceOfSack8;
		case 10:
			return GameControl.PriceOfSack10;
		default:
			// -1 marks an unsupported size; BuySack stops on any price of 0 or less.
			return -1;
		}
	}

	/*
		Obtiene el precio de la extension de programa de entrenamiento
	*/
	public int PriceOfTP(int type)
	{
		switch (type)
		{
		case 20:
			return GameControl.PriceOfTP20;
		case 40:
			return GameControl.PriceOfTP40;
		default:
			// -1 marks an unsupported program; BuyTP stops on it.
			return -1;
		}
	}

	/*
		Obtiene el espacio restante del saco
	*/
	public int RemainSackSpace()
	{
		return SackOfSeeds.RemainingSpace();
	}

	/*
		Obtiene el precio del restante de semillas del saco
	*/
	public int CurrentSeedsFillPrice()
	{
		return PriceOfSeeds(SackOfSeeds.RemainingSpace());
	}

	/*
		Compra el numero de semillas para llenar
		Comprueba la cantidad por seguridad
	*/
	public void BuySeeds()
	{
		// Semillas a comprar para llenar
		int seedsToBuy = SackOfSeeds.RemainingSpace();
		// A full sack returns before any charge is attempted.
		if (seedsToBuy <= 0)
			return;

		// Precio de las semillas a comprar
		int priceOfSeeds = PriceOfSeeds(seedsToBuy);
		if (priceOfSeeds <= 0)
			return;

		// Comprueba la cuenta
		if (Account.Charge(priceOfSeeds) == true)
		{
			// Seeds are added only after the charge succeeds; the thanks message is opened before
			// CloseAll hides the shop windows.
			SackOfSeeds.Add(seedsToBuy);
			GameControl.thanksMessage.Open();
			GameControl.trackLevelInfo(GameControl.EventType.FillMySackButton, string.Empty);
			CloseAll();
		}
		else
		{
			// The store object is activated before OpenLeavesShop is called on it.
			GoldenStore.gameObject.SetActive(true);
			GoldenStore.OpenLeavesShop();
		}
	}

	/*
		Compra el tipo de saco
		En caso de superar el limite actual no lo permitira
	*/
	public void BuySack(int sack)
	{
		// Nunca decrementara
		if (sack <= SackOfSeeds.SackSize())
			return;

		// Reached only when upgrading, e.g. from a sack of 8 to a sack of 10; asking for 8 again
		// already returned above.
		int priceOfSack = PriceOfSack(sack);
		if (priceOfSack <= 0)
			return;
		
		// Cargue a la cuenta destino
		if (Account.Charge(priceOfSack) == true)
		{
			// Cambie tamaño de la bolsa
			SackOfSeeds.SetSackSize(sack);

			// Que tamaño se compro
			switch (sack)
			{
			// The button is disabled at once; Update would also disable it on the next frame from
			// the new sack size.
			case 8:
				sack8Button.interactable = false;
				GameControl.trackLevelInfo(GameControl.EventType.Buy8SeedsSack, string.Empty);
				break;
			case 10:
				sack10Button.interactable = false;
				GameControl.trackLevelInfo(GameControl.EventType.Buy10SeedsSack, string.Empty);
				break;
			}
			GameControl.thanksMessage.Open();
			CloseAll();
		}
		else
		{
			GoldenStore.gameObject.SetActive(true);
			GoldenStore.OpenLeavesShop();
		}
	}

	/*
		Compra el programa de entrenamiento
		Comprueba el precio por seguridad
	*/
	public void BuyTP(int type)
	{
		// The price is only a gate here, so any type other than 20 or 40 returns; the purchase
		// itself is left to GameControl.shop.
		int priceOfTP = PriceOfTP(type);
		if (priceOfTP <= 0)
			return;

		switch (type)
		{
		case 20:
			GameControl.shop.buyTraning20();
			break;
		case 40:
			GameControl.shop.buyTraning40();
			break;

		}
	}

	/*
		Abre ventana de FIN de semillas
	*/
	public void OpenGetSeeds()
	{
		// The screen view is tracked before the window is shown.
		GameControl.trackLevelInfo(GameControl.EventType.GetMoreSeedsSCREEN, string.Empty);
		Restart();
		Shop.SetActive(false);
		TrainingProgram.SetActive(false);
		GetSeeds.SetActive(true);
	}

	/*
		Abre programa de entrenamiento
		En caso de no estar habilitada en programa de entrenamiento no llamara a esta ventana
		Solo en caso de estarlo
	*/
	public void OpenTP()
	{
		// While the 40 program is running, this window is never opened.
		if (SackOfSeeds.IsInTranning40)
			return;

		if (SackOfSeeds.TranningEnable)
		{
			GameControl.trackLevelInfo(GameControl.EventType.EndlessSeeds, string.Empty);
			Restart();
			Shop.SetActive(false);
			GetSeeds.SetActive(false);
			FreeSeeds.SetActive(false);
			TrainingProgram.SetActive(true);

			// Si esta comprado comprueba niveles de terminacion
			// Los botones estaran en inactivos, pero se ve el texto de Programa de entrnamiento en el que estaba suspendido
			// ( Si hay algun otro programa que lo reemplazo tendra el texto del nuevo )
			if (SackOfSeeds.TranningLevel == SackOfSeeds.tranningLevel20)
				tp20Button.interactable = false;
			// Both checks run after the window is shown; Update applies its own rules again on
			// every frame.
			if (SackOfSeeds.TranningLevel == SackOfSeeds.tranningLevel40)
			{
				tp20Button.interactable = false;
				tp40Button.interactable = false;
			}
		}
	}

	/*
		Abre ventana de promesa de semillas gratis
	*/
	public void OpenPromisse()
	{
		if (GameControl.Promisses > 0)
		{
			GameControl.trackLevelInfo(GameControl.EventType.GetFreeSeedsButton, string.Empty);
			Restart();
			// En 3 intentos obtendra los textos que le corresponden
			promisseText.text = GameControl.promisseText[3 - GameControl.Promisses];
			promisseThanksText.text = GameControl.promisseThanksText[3 - GameControl.Promisses];
			promisseButton.text = GameControl.promisseButton[3 - GameControl.Promisses];
			Shop.SetActive(false); // en caso de estar activada la tienda, este boton es activaado desde la tienda
			GetSeeds.SetActive(false);
			TrainingProgram.SetActive(false);
			FreeSeeds.SetActive(true);
			// The count is decremented only after the texts are chosen, so the index uses the
			// count from before this use.
			GameControl.Promisses--;
		}
	}

	/*
		Accion de boton para gracias por la promesa
	*/
	public void ThanksPromisse()
	{
		// Aunque el boton no se vera sin presas ( el usuario es desconsiderado )
		if (GameControl.Promisses >= 0)
		{
			// obtiene el regalo
			Restart();
			// Runs after OpenPromisse has already decremented, so the last promise arrives here
			// with Promisses at 0, which the check above still lets through.
			SackOfSeeds.Add(SackOfSeeds.SeedsPromisse);

			// Ventanas
			Shop.SetActive(false);
			GetSeeds.SetActive(false);
			TrainingProgram.SetActive(false);
			FreeSeeds.SetActive(false);
			// The thanks window stays open until CloseAll hides it.
			ThanksSeeds.SetActive(true);
		}
	}

	/*
		Desactiva todas las ventanas - interfaz
	*/
	public void CloseAll()
	{
		// Hides the five shop windows but leaves GoldenStore as it is.
		Shop.SetActive(false);
		GetSeeds.SetActive(false);
		TrainingProgram.SetActive(false);
		FreeSeeds.SetActive(false);
		ThanksSeeds.SetActive(false);
	}

}
