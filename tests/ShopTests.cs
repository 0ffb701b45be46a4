/*
 * Opens the in-app shop and checks buying with coins, gems and real-money store answers.
 * `OpenShop` saves a double-daub stock and a total power-up count of 28 plus that stock before
 * entering as a guest, then walks from the lobby into the shop and returns its manager. The tests
 * start from 2000 coins, 50 gems, 35 keys and 50 tickets, and check each balance and the saved
 * PlayerPrefs value after each purchase. Store and Facebook Canvas answers are refused unless
 * their `AnswerPaid` flags are set, and each test clears a flag again right after the one click
 * that uses it.
 */
using System.Linq;
using Facebook.Unity;
using UnionAssets.FLE;
using UnityEngine;
using Xunit;

public class ShopTests
{
	const string Shop = "canvasMain/shop";

	static InAppPurchaseManager OpenShop(int savedDoubleDaubs = 7)
	{
		Play.Start();
		PlayerPrefs.SetInt("doubleDaub", savedDoubleDaubs);
		PlayerPrefs.SetInt("nPowerUps", 28 + savedDoubleDaubs);
		Play.Guest();
		Play.Click("canvasMain/shopBtn");
		Play.Wait(0.1f);
		Play.InScene("inAppScene");
		Play.Click("canvasMain/openShopBtn");
		return Object.FindObjectOfType<InAppPurchaseManager>();
	}

	[Fact]
	public void BuyingWithCoinsOrGemsAddsTheItemAndTooFewOpensThatCurrencysTab()
	{
		OpenShop();
		Play.Click(Shop + "/tabs/coinTabBtn");
		Assert.Equal("500 coin", Play.Text(Shop + "/products/productBuyBtn1/AmountTxt"));
		// 500 coins cost 5 gems: coins 2000 → 2500, gems 50 → 45, and the new balance is saved at
		// once.
		Play.Click(Shop + "/products/productBuyBtn1");
		Assert.Equal(2500, MasterDataSaver.nCoins);
		Assert.Equal(45, MasterDataSaver.nGems);
		Assert.True(Play.Shown(Shop + "/successfullBuy_panel"));
		Assert.Equal("You have purchased 500 coin", Play.Text(Shop + "/successfullBuy_panel/successfullNotificationTxt"));
		Assert.Equal(2500, PlayerPrefs.GetInt("nCoins"));

		Play.Click(Shop + "/tabs/keyTabBtn");
		// Three keys for 500 coins: keys 35 → 38, coins 2500 → 2000.
		Play.Click(Shop + "/products/productBuyBtn2");
		Assert.Equal(38, MasterDataSaver.nKeys);
		Assert.Equal(2000, MasterDataSaver.nCoins);

		Play.Click(Shop + "/tabs/bingoTabBtn");
		// This ticket pack costs 55 gems but only 45 are left, so nothing is bought and the panel
		// names the 55 needed.
		Play.Click(Shop + "/products/productBuyBtn5");
		Assert.Equal(50, MasterDataSaver.nBingoTickets);
		Assert.True(Play.Shown(Shop + "/donthavePanel"));
		Assert.Equal("You Don't Have Enough gem", Play.Text(Shop + "/donthavePanel/mainNotificationTxt"));
		Assert.Equal("55", Play.Text(Shop + "/donthavePanel/amountRequiredTxt"));
		// The buy button on that panel opens the gem tab, whose first product is 20 gems.
		Play.Click(Shop + "/donthavePanel/btn4buy");
		Assert.False(Play.Shown(Shop + "/donthavePanel"));
		Assert.Equal("20 gem", Play.Text(Shop + "/products/productBuyBtn1/AmountTxt"));
	}

	[Fact]
	public void EachProductIsPaidInItsOwnCurrencyOnly()
	{
		InAppPurchaseManager shop = OpenShop();
		// Each call names a currency that does not match the product's, so neither buy goes
		// through and every balance is unchanged.
		shop.commandToCallOnClick("key", 1, 200, "gem", "");
		shop.commandToCallOnClick("coin", 500, 5, "coin", "");
		Assert.Equal(35, MasterDataSaver.nKeys);
		Assert.Equal(2000, MasterDataSaver.nCoins);
		Assert.Equal(50, MasterDataSaver.nGems);
	}

	[Fact]
	public void APowerPurchaseAddsToTheSavedStock()
	{
		OpenShop(9);
		int[] saved = { MasterDataSaver.singleDaub, MasterDataSaver.doubleDaub, MasterDataSaver.instantBingo, MasterDataSaver.coinBoost, MasterDataSaver.treasureChest };
		Play.Click(Shop + "/tabs/powerTabBtn");
		Play.Click(Shop + "/products/productBuyBtn2");
		// The power pack costs 700 coins (2000 → 1300); no power kind goes down.
		Assert.Equal(1300, MasterDataSaver.nCoins);
		int[] now = { MasterDataSaver.singleDaub, MasterDataSaver.doubleDaub, MasterDataSaver.instantBingo, MasterDataSaver.coinBoost, MasterDataSaver.treasureChest };
		Assert.All(saved.Zip(now), kind => Assert.True(kind.Second >= kind.First));
		// The saved stock was 28 + 9 = 37 and the pack adds 3.
		Assert.Equal(37 + 3, MasterDataSaver.nPowerUps);
		Assert.Equal(37 + 3, PlayerPrefs.GetInt("nPowerUps"));
	}

	[Fact]
	public void GemsComeOnlyFromAPaidStoreOrCanvasAnswer()
	{
		OpenShop();
		Play.Click(Shop + "/tabs/gemTabBtn");
		Play.Click(Shop + "/products/productBuyBtn1");
		// Without a paid answer neither the store nor the Canvas buy adds gems, and the store
		// failure is logged.
		Play.Click(Shop + "/gemPanel/facebookGems/fbGemBtn2");
		Assert.Equal(50, MasterDataSaver.nGems);
		Assert.Contains("IAP_Failed_gems20", string.Join("\n", Play.Log));

		UM_InAppPurchaseManager.AnswerPaid = true;
		Play.Click(Shop + "/products/productBuyBtn1");
		UM_InAppPurchaseManager.AnswerPaid = false;
		Assert.Equal(70, MasterDataSaver.nGems);
		Assert.True(Play.Shown(Shop + "/successfullBuy_panel"));

		FB.Canvas.AnswerPaid = true;
		Play.Click(Shop + "/gemPanel/facebookGems/fbGemBtn2");
		FB.Canvas.AnswerPaid = false;
		// A paid Canvas answer adds 140: 70 → 210, also saved.
		Assert.Equal(210, MasterDataSaver.nGems);
		Assert.Equal(210, PlayerPrefs.GetInt("nGems"));
	}
}
