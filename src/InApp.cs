/*
 * The real-money store: a single scene-surviving object that registers the golden leaves, open world
 * and training program products with Unity IAP, buys them and hands out what a paid purchase gives.
 * Awake registers it in GameControl.shop; Init (called by MenuControl) starts the store once.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InApp : MonoBehaviour, IStoreListener {

	// Golden leaves products, their amounts and their report events, index for index.
	private static readonly string[] goldenIds = {GameControl.GOLDEN_10, GameControl.GOLDEN_50, GameControl.GOLDEN_100, GameControl.GOLDEN_200, GameControl.GOLDEN_500, GameControl.GOLDEN_1000, GameControl.GOLDEN_5000};
	private static readonly int[] goldenLeaves = {GameControl.Add_Leaves10, GameControl.Add_Leaves50, GameControl.Add_Leaves100, GameControl.Add_Leaves200, GameControl.Add_Leaves500, GameControl.Add_Leaves1000, GameControl.Add_Leaves5000};
	private static readonly GameControl.EventType[] goldenEvents = {GameControl.EventType.GL10, GameControl.EventType.GL50, GameControl.EventType.GL100, GameControl.EventType.GL200, GameControl.EventType.GL500, GameControl.EventType.GL1000, GameControl.EventType.GL5000};

	private IStoreController controller;

	void Awake() {
		DontDestroyOnLoad(gameObject);
		GameControl.shop = this;
	}

	public void Init() {
		// MenuControl calls this at every visit; the store is started once, again only after a failure.
		if (controller != null) return;

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string id in goldenIds) {
			builder.AddProduct(id, ProductType.Consumable);
		}
		builder.AddProduct(GameControl.OPENWORLD, ProductType.Consumable);
		builder.AddProduct(GameControl.TRAINING20, ProductType.NonConsumable);
		builder.AddProduct(GameControl.TRAINING40, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void buyItem(int leaves) {
		int i = System.Array.IndexOf(goldenLeaves, leaves);
		if (i < 0) {
			Debug.LogError("No golden leaves product of " + leaves);
			return;
		}
		Buy(goldenIds[i]);
	}

	public void buyTraning20() {
		Buy(GameControl.TRAINING20);
	}

	public void buyTraning40() {
		Buy(GameControl.TRAINING40);
	}

	// The store's price string of the product, "" while the store has none.
	public string productPrice(GameControl.goldenType type) {
		string id = ProductId(type);
		if (controller == null || id == null) return string.Empty;
		Product product = controller.products.WithID(id);
		return product != null ? product.metadata.localizedPriceString : string.Empty;
	}

	private string ProductId(GameControl.goldenType type) {
		switch (type) {
		case GameControl.goldenType.Golden10:	return GameControl.GOLDEN_10;
		case GameControl.goldenType.Golden50:	return GameControl.GOLDEN_50;
		case GameControl.goldenType.Golden100:	return GameControl.GOLDEN_100;
		case GameControl.goldenType.Golden200:	return GameControl.GOLDEN_200;
		case GameControl.goldenType.Golden500:	return GameControl.GOLDEN_500;
		case GameControl.goldenType.Golden1000:	return GameControl.GOLDEN_1000;
		case GameControl.goldenType.Golden5000:	return GameControl.GOLDEN_5000;
		case GameControl.goldenType.OpenWorld:	return GameControl.OPENWORLD;
		case GameControl.goldenType.Training20:	return GameControl.TRAINING20;
		case GameControl.goldenType.Training40:	return GameControl.TRAINING40;
		default:								return null;
		}
	}

	private void Buy(string id) {
		if (controller == null) {
			Debug.Log("Store not ready, cannot buy " + id);
			return;
		}
		controller.InitiatePurchase(controller.products.WithID(id));
	}

	//**********************************************

	public void OnInitialized(IStoreController storeController) {
		controller = storeController;
		Debug.Log("Store initialized");
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("Store initialization failed: " + error);
	}

	// A paid purchase: grant, report and thank.
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		Product product = e.purchasedProduct;
		string id = product.definition.id;
		int i = System.Array.IndexOf(goldenIds, id);

		if (i >= 0) {
			Account.Add(goldenLeaves[i]);
			GameControl.trackLevelInfo(goldenEvents[i]);
		} else if (id == GameControl.TRAINING20) {
			SackOfSeeds.SetTraining20();
			GameControl.trackLevelInfo(GameControl.EventType.TP1);
		} else if (id == GameControl.TRAINING40) {
			SackOfSeeds.SetTraining40();
			GameControl.trackLevelInfo(GameControl.EventType.TP2);
		}

		GameControl.trackPurchaseInfo((float)product.metadata.localizedPrice, product.metadata.isoCurrencyCode, id);
		GameControl.thanksMessage.Open();
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
		Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
	}
}
