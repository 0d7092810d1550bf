/*
 * Runs the in-game store panel. Awake registers the instance as GameControl.internalStore and
 * finds the five price buttons under the scroll view's content. It moves the discount badge and a
 * copy onto the third and fifth buttons, fills in prices and products, then hides the panel.
 * Update pays out the one-time free golden claim gradually, one unit every second frame. BuyLeaves
 * passes the amount through Convert before handing it to GameControl.shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectShopType : MonoBehaviour {

	public GameObject Gnome;
	public GameObject Leaves;

    public GameObject GotGolden;

    public Text balance;
    public GameObject effect;

    Bounce bounce;

    /// <summary>
    /// Set by ClaimGolden; while true, Update keeps adding to the account.
    /// </summary>
    private bool showGotGolden = false;
    private bool showClaimGolden = false;
    private int claimCounter = 0;

    private ScrollRect scrollPrices;
    private Text[] prices;
    private ShowProductPrice[] priceValues;

    private RectTransform[] buttons;
    private RectTransform discount1;
    private RectTransform discount2;

    void Awake()
    {
        GameControl.internalStore = this;

        scrollPrices = GetComponentInChildren<ScrollRect>();
        if (scrollPrices != null)
        {
            // GetComponentsInChildren returns every descendant, so only direct children of content
            // count as buttons, in hierarchy order.
            RectTransform[] all = scrollPrices.content.GetComponentsInChildren<RectTransform>();
            buttons = new RectTransform[5];
            int i = 0;
            foreach (RectTransform rt in all)
            {
                if (rt.transform.parent == scrollPrices.content.transform)
                {
                    if (i < buttons.Length)
                    {
                        buttons[i] = rt;
                        i++;
                    }
                    else Debug.LogError("Error while getting the store buttons. Got " + (i + 1));
                }

                Image img = rt.GetComponent<Image>();
                // The badge is found by its sprite name; the original goes to the third button and
                // a copy to the fifth.
                if (img != null && img.sprite != null && img.sprite.name == "discount20")
                {
                    discount1 = rt;
                    discount2 = Instantiate(rt);
                }
            }

            if (i != 5) Debug.LogError("Error while getting the store buttons. Got " + (i + 1));
            else if (discount1 == null) Debug.LogError("Error while getting the discount sprite");
        }
        else Debug.LogError("Error while getting the scroll view");

        discount1.transform.parent = buttons[2].transform;
        discount1.GetComponent<Image>().sprite = GameControl.discount40Badge;
        discount2.transform.parent = buttons[4].transform;
        // The copy takes the original's position and scale, so both badges sit in the same place
        // on their buttons.
        discount2.anchoredPosition3D = discount1.anchoredPosition3D;
        discount2.localScale = discount1.localScale;
        discount2.GetComponent<Image>().sprite = GameControl.discount70Badge;

        prices = new Text[buttons.Length];
        priceValues = new ShowProductPrice[buttons.Length];

        for (int i = 0; i < buttons.Length; i++)
        {
            prices[i] = buttons[i].GetComponentInChildren<Text>();
            priceValues[i] = buttons[i].GetComponentInChildren<ShowProductPrice>();
        }

        // Shown amounts and product types follow the button order: 100, 200, 500, 1000, 5000.
        prices[0].text = (100).ToString();
        prices[1].text = (200).ToString();
        prices[2].text = (500).ToString();
        prices[3].text = (1000).ToString();
        prices[4].text = (5000).ToString();

        priceValues[0].Set(GameControl.goldenType.Golden100);
        priceValues[1].Set(GameControl.goldenType.Golden200);
        priceValues[2].Set(GameControl.goldenType.Golden500);
        priceValues[3].Set(GameControl.goldenType.Golden1000);
        priceValues[4].Set(GameControl.goldenType.Golden5000);

		Gnome.SetActive (false);
		Leaves.SetActive (false);
		// The panel hides itself at the end of Awake, so it stays hidden until something opens it.
		this.gameObject.SetActive (false);

        if(effect != null)effect.SetActive(false);

        if (GotGolden != null)
        {
            Text[] txts = GotGolden.GetComponentsInChildren<Text>();
            // GotGolden needs at least two Text children: the first holds the message, the second
            // the button label.
            txts[0].text = GameControl.claimGoldMessage;
            txts[1].text = GameControl.claimGoldButton;
            GotGolden.SetActive(false);
        }
    }

    void Start()
    {
    }

    void Update()
    {
        if (showClaimGolden)
        {
            if (effect != null) effect.SetActive(true);
            claimCounter++;

            // One unit is added every second frame: with ClaimGoldenAmount 50, the payout runs 100
            // frames and adds 50.
            if (claimCounter % 2 == 0) Account.Add(1, true);

            if (claimCounter >= 2 * GameControl.ClaimGoldenAmount)
            {
                claimCounter = 0;
                showClaimGolden = false;
                // Marking the claim as used makes OpenGotGolden skip the offer from then on.
                Account.OneTimeClaim = true;
                GameControl.trackGameGold(GameControl.EventType.ClaimFreeGolden, GameControl.ClaimGoldenAmount);
                if (effect != null) effect.SetActive(false);
            }
        }
    }

    public void OpenGnomeShop()
    {
        Gnome.SetActive(true);
        Leaves.SetActive(false);
    }
    public void OpenLeavesShop()
    {
        Gnome.SetActive(false);
        Leaves.SetActive(true);
    }

    public void OpenGotGolden()
    {
        Debug.Log("GotGolden");
        Gnome.SetActive(false);
        Leaves.SetActive(true);

        // The offer shows only while Account.OneTimeClaim is false.
        if (GotGolden != null && !Account.OneTimeClaim)
        {
            GotGolden.SetActive(true);
            ShowLeaves golden = GetComponentInChildren<ShowLeaves>();
            if (golden != null) golden.Show();
        }
    }

    public void ClaimGolden()
    {
        if (GotGolden != null) GotGolden.SetActive(false);
        showClaimGolden = true;
    }

    public void BuyLeaves(int type)
    {
        GameControl.shop.buyItem(Convert(type));
    }

    /// <summary>
    /// Maps button values to store amounts: 10 to 100, 50 to 200, 100 to 500, 500 to 1000, 1000 to
    /// 5000; any other value, such as 200, is returned unchanged.
    /// </summary>
    public int Convert(int type)
    {
        switch (type)
        {
            case 10:
                return 100;
            case 50:
                return 200;
            case 100:
                return 500;
            case 500:
                return 1000;
            case 1000:
                return 5000;
            default:
                return type;
        }
    }
}
