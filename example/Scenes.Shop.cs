using UnityEngine;
using UnityEngine.UI;

// The shop: the inAppScene, and the shop panel itself, which the play scene builds too.
public static partial class Scenes
{
	/// <summary>
	/// The shop's products, the same in every scene (InAppPurchaseManager copies them once per
	/// program). Five of each type: coins and bingo tickets for gems, keys and power-ups for
	/// coins, gems through the store (SKUs) and gem2 through Facebook canvas payments.
	/// </summary>
	public static readonly ProductInfo[] ShopProducts =
	{
		Product("coin", 500, 5, "gem"),
		Product("coin", 1200, 10, "gem"),
		Product("coin", 2500, 20, "gem"),
		Product("coin", 6500, 50, "gem"),
		Product("coin", 14000, 100, "gem"),
		Product("bingo", 10, 5, "gem"),
		Product("bingo", 25, 10, "gem"),
		Product("bingo", 60, 20, "gem"),
		Product("bingo", 160, 50, "gem"),
		Product("bingo", 350, 100, "gem"),
		Product("key", 1, 200, "coin"),
		Product("key", 3, 500, "coin"),
		Product("key", 5, 800, "coin"),
		Product("key", 10, 1500, "coin"),
		Product("key", 25, 3500, "coin"),
		Product("power", 1, 250, "coin"),
		Product("power", 3, 700, "coin"),
		Product("power", 5, 1100, "coin"),
		Product("power", 10, 2000, "coin"),
		Product("power", 25, 4500, "coin"),
		Product("gem", 20, 0.99f, "usd", "gems20"),
		Product("gem", 140, 4.99f, "usd", "gems140"),
		Product("gem", 250, 8.99f, "usd", "gems250"),
		Product("gem", 550, 19.99f, "usd", "gems550"),
		Product("gem", 1600, 49.99f, "usd", "gems1600"),
		Product("gem2", 20, 0.99f, "usd"),
		Product("gem2", 140, 4.99f, "usd"),
		Product("gem2", 250, 8.99f, "usd"),
		Product("gem2", 550, 19.99f, "usd"),
		Product("gem2", 1600, 49.99f, "usd"),
	};

	static ProductInfo Product(string type, int amount, float price, string paidWith, string sku = "")
	{
		return new ProductInfo { type = type, amount = amount, priceingAmount = price, transactionItemType = paidWith, SKU4IAP = sku };
	}

	static void InAppScene()
	{
		Ui.Camera();
		Ui.Add<SoundManager>("SoundManager", null);
		Transform canvas = Ui.Canvas();
		Ui.Label("title", canvas, "Shop");
		// The shop hides itself in its Start; this button opens it on the bingo tickets tab.
		Button open = Ui.Button("openShopBtn", canvas, "Open the shop", null);
		InAppPurchaseManager shop = Shop(canvas);
		open.onClick.AddListener(() => { shop.OnClickBuyBTicket(); shop.loadbingoInfo(); });
	}

	/// <summary>Builds the whole shop panel under parent (it hides itself at its Start) and returns its manager.</summary>
	public static InAppPurchaseManager Shop(Transform parent)
	{
		Image panel = Ui.Picture("shop", parent, "inAppPanel");
		GameObject go = panel.gameObject;
		go.AddComponent<popUpManagement>();
		InAppPurchaseManager shop = go.AddComponent<InAppPurchaseManager>();
		Transform t = go.transform;
		shop.inAppPanel = panel;
		shop.bestofferPanel = Ui.Picture("bestofferPanel", t, "bestofferPanel");
		shop.IapInfo = Ui.Label("IapInfo", t, string.Empty);
		shop.productArray = (ProductInfo[])ShopProducts.Clone();
		shop.transectionItemIcon = new[] { Ui.Sprite("coin"), Ui.Sprite("gem") };

		// The tab panels: one shown at a time, the bingo tickets' first.
		shop.coinPanel = Ui.Picture("coinPanel", t, "coinPanel").gameObject;
		shop.gemPanel = Ui.Picture("gemPanel", t, "gemPanel").gameObject;
		shop.bTicketPanel = Ui.Picture("bTicketPanel", t, "bTicketPanel").gameObject;
		shop.powerupPanel = Ui.Picture("powerupPanel", t, "powerupPanel").gameObject;
		shop.keyPanel = Ui.Picture("keyPanel", t, "keyPanel").gameObject;
		shop.coinPanel.SetActive(false);
		shop.gemPanel.SetActive(false);
		shop.powerupPanel.SetActive(false);
		shop.keyPanel.SetActive(false);

		// Gems through Facebook canvas payments: a row on the gem tab's panel. PurchaseGems pays
		// only while the gem products are the ones on show, which is so whenever this panel is.
		Transform facebookGems = Ui.Node("facebookGems", shop.gemPanel.transform).transform;
		int row = 0;
		foreach (ProductInfo product in ShopProducts)
		{
			if (product.type != "gem2") continue;
			ProductInfo p = product;
			Ui.Button("fbGemBtn" + (++row), facebookGems, p.amount + " gem with Facebook " + p.priceingAmount,
				() => shop.commandToCallOnClick(p.type, p.amount, p.priceingAmount, p.transactionItemType, p.SKU4IAP));
		}

		// The tabs, each with the panel lit when it is the one shown.
		Transform tabs = Ui.Node("tabs", t).transform;
		shop.bingoBtnPanel = Tab(tabs, "bingoTabBtn", "Bingo tickets", "bingoBtnPanel", () => { shop.OnClickBuyBTicket(); shop.loadbingoInfo(); });
		shop.coinBtnPanel = Tab(tabs, "coinTabBtn", "Coins", "coinBtnPanel", () => { shop.OnClickBuyCoin(); shop.loadCoinInfo(); });
		shop.gemBtnPanel = Tab(tabs, "gemTabBtn", "Gems", "gemBtnPanel", () => { shop.OnClickBuyGem(); shop.loadgemInfo(); });
		shop.powerBtnPanel = Tab(tabs, "powerTabBtn", "Power-ups", "powerBtnPanel", () => { shop.OnClickBuyPowerup(); shop.loadpowerInfo(); });
		shop.keyBtnPanel = Tab(tabs, "keyTabBtn", "Keys", "keyBtnPanel", () => { shop.OnClickBuyKey(); shop.loadkeyInfo(); });

		// The five product buttons, filled by the tab shown.
		Transform products = Ui.Node("products", t).transform;
		shop.productBuyBtns = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject button = Ui.Node("productBuyBtn" + (i + 1), products);
			button.AddComponent<Image>();
			button.AddComponent<Button>();
			Ui.Picture("itemBuyingImage", button.transform, null);
			Ui.Label("AmountTxt", button.transform, string.Empty);
			Transform lower = Ui.Node("lowerPanel", button.transform).transform;
			Ui.Label("priceTxt", lower, string.Empty);
			Ui.Picture("itemGivingImage", lower, null);
			shop.productBuyBtns[i] = button;
		}

		// The power-up info popup, reached from the power-up tab.
		shop.powerupInfoBtn = Ui.Button("powerupInfoBtn", t, "?", shop.showPowerupInfoPopUp);
		shop.powerupInfoPopUp = Ui.Hidden("powerupInfoPopUp", t);
		Ui.Label("infoTxt", shop.powerupInfoPopUp.transform,
			"Each power-up bought is one of: single daub, double daub, treasure chest, coin boost, instant bingo.");
		Ui.Button("closeBtn", shop.powerupInfoPopUp.transform, "Close", shop.hidePowerupInfoPopUp);

		Ui.Button("backBtn", t, "Back", shop.OnClickBackBtn);
		Ui.Button("closeBtn", t, "Close", go.GetComponent<popUpManagement>().hideThePanel);

		// Not enough coins or gems: its button opens that currency's tab.
		shop.donthavePanel = Ui.Hidden("donthavePanel", t);
		popUpManagement lack = shop.donthavePanel.AddComponent<popUpManagement>();
		Transform d = shop.donthavePanel.transform;
		shop.mainNotificationTxt = Ui.Label("mainNotificationTxt", d, string.Empty);
		shop.transactionItemImage = Ui.Picture("transactionItemImage", d, null);
		shop.amountRequiredTxt = Ui.Label("amountRequiredTxt", d, string.Empty);
		shop.btn4buy = Ui.Button("btn4buy", d, "Buy more", null);
		shop.transactionItemImage4ContinueBtn = Ui.Picture("transactionItemImage4ContinueBtn", shop.btn4buy.transform, null);
		Ui.Button("closeBtn", d, "Close", lack.hideThePanel);

		// Bought.
		shop.successfullBuy_panel = Ui.Hidden("successfullBuy_panel", t);
		popUpManagement bought = shop.successfullBuy_panel.AddComponent<popUpManagement>();
		Transform s = shop.successfullBuy_panel.transform;
		shop.successfullNotificationTxt = Ui.Label("successfullNotificationTxt", s, string.Empty);
		shop.successfullTransactionItemImage = Ui.Picture("successfullTransactionItemImage", s, null);
		shop.successfullAmountTxt = Ui.Label("successfullAmountTxt", s, string.Empty);
		Ui.Button("closeBtn", s, "OK", bought.hideThePanel);
		return shop;
	}

	/// <summary>A tab button with the Image lit (by its colour) while its tab is shown.</summary>
	static GameObject Tab(Transform tabs, string name, string label, string panelName, UnityEngine.Events.UnityAction onClick)
	{
		Button button = Ui.Button(name, tabs, label, onClick);
		return Ui.Picture(panelName, button.transform, "tabSelected").gameObject;
	}
}
