using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// the seed shop (ShopSelector) and the real-money store (InApp)
public class StoreTests : TestEnv
{
	readonly ShowThanks thanks;
	readonly ShopSelector seedShop;

	public StoreTests()
	{
		StartGame();
		thanks = new GameObject("thanks").AddComponent<ShowThanks>();
		seedShop = new GameObject("seedShop").AddComponent<ShopSelector>();
		seedShop.Shop = seedShop.GetSeeds = seedShop.FreeSeeds = seedShop.ThanksSeeds = seedShop.TrainingProgram = new GameObject("window");
		seedShop.sack8Button = new GameObject("sack8").AddComponent<Button>();
		seedShop.sack10Button = new GameObject("sack10").AddComponent<Button>();
	}

	// filling the sack costs PriceOfOneSeed per missing seed, a bigger sack its price; a sack no bigger than the
	// one owned or of no known size costs nothing
	[Fact]
	public void SeedShopChargesItsPrices()
	{
		Account.Add(1000);
		SackOfSeeds.Get(3);
		Assert.Equal(3 * GameControl.PriceOfOneSeed, seedShop.CurrentSeedsFillPrice());
		seedShop.BuySeeds();
		Assert.Equal((1000 - 3 * GameControl.PriceOfOneSeed, 5), (Account.Current(), SackOfSeeds.Current()));
		Assert.True(thanks.gameObject.activeSelf);
		seedShop.BuySack(8);
		seedShop.BuySack(8);
		seedShop.BuySack(9);
		Assert.Equal((1000 - 3 * GameControl.PriceOfOneSeed - GameControl.PriceOfSack8, 8, 8), (Account.Current(), SackOfSeeds.Current(), SackOfSeeds.SackSize()));
		seedShop.BuySack(10);
		Assert.Equal((1000 - 3 * GameControl.PriceOfOneSeed - GameControl.PriceOfSack8 - GameControl.PriceOfSack10, 10), (Account.Current(), SackOfSeeds.SackSize()));
	}

	// the store stand-in answers every purchase unpaid: no leaves, no training program, no thanks, no price;
	// a paid answer grants the leaves and thanks
	[Fact]
	public void UnpaidPurchaseGrantsNothing()
	{
		InApp store = new GameObject("store").AddComponent<InApp>();
		store.Init();
		store.buyItem(100);
		seedShop.BuyTP(20);
		seedShop.BuyTP(40);
		Assert.Equal((0, 0, false), (Account.Current(), SackOfSeeds.TranningLevel, thanks.gameObject.activeSelf));
		Assert.Equal("", store.productPrice(GameControl.goldenType.Golden100));
		store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(GameControl.GOLDEN_100))));
		Assert.Equal((100, true), (Account.Current(), thanks.gameObject.activeSelf));
	}
}
