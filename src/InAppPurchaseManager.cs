/*
 * Runs the in-game shop. It subscribes to UM_InAppPurchaseManager billing events, builds a shared
 * product table from the inspector-set productArray once per app run, and fills a fixed row of buy
 * buttons for whichever category is opened. Button clicks go to commandToCallOnClick, which either
 * trades one in-game currency for another through the MasterDataSaver counters or, for gem
 * products, starts a store purchase whose result later arrives in OnPurchaseFlowFinishedAction. A
 * short balance opens the "don't have" popup, whose button jumps to the category for the missing
 * currency. Static fields keep the sprite list, the product table and the connection flag across
 * scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine.UI;
public class InAppPurchaseManager : MonoBehaviour {

    /// <summary>
    /// OnClickBackBtn loads the scene with this name.
    /// </summary>
    public static string previousSceneName="inAppScene";
    public static string actName="b";

    public GameObject powerupInfoPopUp;
    public Button powerupInfoBtn;

    public GameObject gemPanel,coinPanel,bTicketPanel,powerupPanel,keyPanel;
    public Image bestofferPanel, inAppPanel;
    public GameObject donthavePanel;
    public Text mainNotificationTxt;
    public Image transactionItemImage,transactionItemImage4ContinueBtn;
    public Text amountRequiredTxt;
    public Button btn4buy;
    public GameObject successfullBuy_panel;
    public Text successfullNotificationTxt;
    public Image successfullTransactionItemImage;
    public Text successfullAmountTxt;
    
    /// <summary>
    /// Static guard so that only the first instance's Start fills productArray2use; later instances
    /// reuse that table as it is.
    /// </summary>
    static bool isvalueAssigneds;
    /// <summary>
    /// Category panel currently shown; each OnClickBuy* hides it before showing its own panel.
    /// Start sets it to bTicketPanel.
    /// </summary>
    GameObject goActive;
    /// <summary>
    /// Set to true only by a successful billing connection; while it is false, "gem" clicks start
    /// no store purchase.
    /// </summary>
    public static bool isIntilized;

    public GameObject[] productBuyBtns;
    public Sprite[] transectionItemIcon;
    /// <summary>
    /// Loaded from Resources/IAP once and then looked up by sprite name through getStarSpriteof.
    /// </summary>
    public static Sprite[] iap_Sprits;

    public GameObject bingoBtnPanel, coinBtnPanel, gemBtnPanel, powerBtnPanel, keyBtnPanel;
    /// <summary>
    /// Write cursor for addNewProduct; it only grows, so each productArray entry lands in the next
    /// free slot.
    /// </summary>
    int productIndex;
    /// <summary>
    /// Type of the last button configured by updateproductbuyBtns; PurchaseGems acts only when this
    /// is "gem".
    /// </summary>
    string  productName;
    
    public ProductInfo[] productArray;
    static ProductInfo[] productArray2use;

    /// <summary>
    /// Original coin panel sprite, saved in Start so loadCoinInfo can restore it after other
    /// categories have overwritten coinPanel's sprite.
    /// </summary>
    Sprite startIAPPanel;
    public Text IapInfo;
    FBCanvasPay.GemPackage selectedGemPackage;
    static Dictionary<string,int> productAmounts;
    static Dictionary<string,int> productPrices;
    Dictionary<string,string> product_priceAmount_amountDesc=new Dictionary<string,string>();
    
    /// <summary>
    /// Handlers are attached before Init so that the connection result reaches
    /// OnBillingConnectFinishedAction.
    /// </summary>
    void Awake() {

        UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.OnPurchasesRestoreFinishedAction += OnPurchasesRestoreFinishedAction;
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;

        UM_InAppPurchaseManager.instance.Init();
    }

    /// <summary>
    /// The plugin events are static, so without these removals they would keep calling handlers on
    /// this destroyed component.
    /// </summary>
    void OnDestroy() {
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.OnPurchasesRestoreFinishedAction -= OnPurchasesRestoreFinishedAction;
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
    }

    /// <summary>
    /// Only logs the result, appending to IapInfo when one is assigned.
    /// </summary>
    void OnPurchasesRestoreFinishedAction(UM_BaseResult result) {
        if(result.IsSucceeded) {
            if(IapInfo!=null) IapInfo.text+=";;; OnPurchasesRestoreFinishedAction success";
            Debug.Log("OnPurchasesRestoreFinishedAction success");
        } else {
            if(IapInfo!=null) IapInfo.text+=";;; OnPurchasesRestoreFinishedAction Failed";
            Debug.Log("Failed to do OnPurchasesRestoreFinishedAction");
        }
    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
        if(result.isSuccess) {
            if(IapInfo!=null) IapInfo.text+=";;; IAP_Connected success";
            isIntilized=true;
            Debug.Log("Connected");
        } else {
            if(IapInfo!=null) IapInfo.text+=";;; IAP_Connected Failed";
            Debug.Log("Failed to connect");
        }
    }

    /// <summary>
    /// On success, gems are credited from the product id and "IAP_Success_&lt;id&gt;" is reported;
    /// on failure nothing is credited and only "IAP_Failed_&lt;id&gt;" is reported.
    /// </summary>
    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
        if(result.isSuccess) {
            if(IapInfo!=null) IapInfo.text+=";;; OnPurchaseFlowFinishedAction Success  "+result.product.id;
            assignIapPurchasingToScore(result.product.id);
            masterSdkClass.univesalMasterObj.OnBtnPressEvent("IAP_Success_"+result.product.id,"-1");
        } else {
            if(IapInfo!=null) IapInfo.text+=";;; OnPurchaseFlowFinishedAction Failed  "+result.product.id;
            masterSdkClass.univesalMasterObj.OnBtnPressEvent("IAP_Failed_"+result.product.id,"-1");
        }
    }

    /// <summary>
    /// Order matters: productArray2use must be allocated before loadproductInfos, because
    /// addNewProduct writes into it. The shop then hides itself and opens later through a load*Info
    /// call.
    /// </summary>
    void Start() {
        if(iap_Sprits==null)
            iap_Sprits=Resources.LoadAll<Sprite>("IAP");
        // Captured before any load*Info call replaces coinPanel's sprite.
        startIAPPanel=coinPanel.GetComponent<Image>().sprite;
        if(!isvalueAssigneds) {
            productArray2use=new ProductInfo[productArray.Length];
            loadproductInfos();
            isvalueAssigneds=true;
        }
        goActive=bTicketPanel;
        gameObject.SetActive(false);
        donthavePanel.SetActive(false);
        successfullBuy_panel.SetActive(false);
    }
    /// <summary>
    /// Takes the amount of the first "gem" entry in productArray whose SKU4IAP equals id. If no
    /// entry matches, amount stays 0, so nGems does not change but the success panel still opens
    /// showing 0.
    /// </summary>
    void assignIapPurchasingToScore(string id) {
        int amount=0;
        foreach(ProductInfo pro in productArray) {
            if(pro.type=="gem") {
                if(pro.SKU4IAP==id) {
                    amount=pro.amount;
                    break;
                }
            }
        }
        print(MasterDataSaver.nGems);
        MasterDataSaver.nGems+=amount;
        print(MasterDataSaver.nGems);
        showSuccessfullBuy_panel("gem",amount);
    }

    public void showPowerupInfoPopUp() {
        powerupInfoPopUp.SetActive(true);
    }
    /// <summary>
    /// Closing the info popup reopens the power category.
    /// </summary>
    public void hidePowerupInfoPopUp() {
        powerupInfoPopUp.SetActive(false);
		loadpowerInfo();
    }
    public void OnClickBuyGem() {
        goActive.SetActive(false);
        gemPanel.SetActive(true);
        goActive=gemPanel;
    }
    public void OnClickBuyCoin() {
        goActive.SetActive(false);
        coinPanel.SetActive(true);
        goActive=coinPanel;
    }
    public void OnClickBuyBTicket() {
        goActive.SetActive(false);
        bTicketPanel.SetActive(true);
        goActive=bTicketPanel;
    }
    public void OnClickBuyPowerup() {
        goActive.SetActive(false);
        powerupPanel.SetActive(true);
        goActive=powerupPanel;
    }
    public void OnClickBuyKey() {
        goActive.SetActive(false);
        keyPanel.SetActive(true);
        goActive=keyPanel;
    }
    int clickCount=0;
    /// <summary>
    /// Counts clicks in clickCount; the fifth click after a reset sets IapInfo to a fixed string
    /// and resets the count, and every other click clears IapInfo.
    /// </summary>
    public void OnClickBuy() {
        if(clickCount>=5) {
            IapInfo.text="afa";
            clickCount=0;
        } else {
            clickCount++;
            IapInfo.text=string.Empty;
        }
    }
    public void OnClickBackBtn() {
        Application.LoadLevel(InAppPurchaseManager.previousSceneName);
    }

    /// <summary>
    /// Copies each inspector entry, in order, into productArray2use.
    /// </summary>
    public void loadproductInfos() {
        print(productArray.Length);
        foreach(ProductInfo pro in productArray) {
            addNewProduct(pro.type,pro.amount,pro.priceingAmount,pro.transactionItemType,pro.SKU4IAP);
        }
    }
    /// <summary>
    /// Example: a key costs 50 coins and the player has 30, so lackOfAmount is 20. Both images use
    /// the sprite named after the currency. The buy button's listeners are cleared first so that
    /// only this currency's handler runs.
    /// </summary>
    public void showlackpanel(string type,int amount,float priceingAmount,string transactionItemType,int lackOfAmount) {
        print("less amount of "+transactionItemType);
        donthavePanel.GetComponent<popUpManagement>().showThePanel();
        mainNotificationTxt.text="You Don't Have Enough "+transactionItemType;
        transactionItemImage.sprite=iap_Sprits[getStarSpriteof(transactionItemType)];
        transactionItemImage4ContinueBtn.sprite=iap_Sprits[getStarSpriteof(transactionItemType)];
        amountRequiredTxt.text=lackOfAmount.ToString();
        string type2Show=transactionItemType;
        GameObject inApppanel=gameObject;
        btn4buy.onClick.RemoveAllListeners();
        btn4buy.onClick.AddListener(() => {
            commandToCallOnClickFailedBuyPanelBtn(type2Show,inApppanel,donthavePanel);
        });
    }
    /// <summary>
    /// Maps a currency or product name to its category loader and then hides the lack popup; an
    /// unknown name is only logged, but the popup is still hidden.
    /// </summary>
    public void commandToCallOnClickFailedBuyPanelBtn(string type,GameObject inApppanel,GameObject donthavePanel2) {
        print("go back to "+type);
        switch(type) {
            case "gem":
            loadgemInfo();
            break;
            case "key":
            loadkeyInfo();
            break;
            case "power":
            loadpowerInfo();
            break;
            case "bingo":
            loadbingoInfo();
            break;
            case "coin":
            loadCoinInfo();
            break;
            default:
            print("invalid in app attemt 4 : "+type);
            break;
        }
        donthavePanel2.gameObject.GetComponent<popUpManagement>().hideThePanel();
    }
    /// <summary>
    /// Saves balances through MasterDataSaver before the popup appears, so a completed trade or
    /// purchase is stored even if the popup is never dismissed. The icon is the sprite named
    /// exactly as type.
    /// </summary>
    public void showSuccessfullBuy_panel(string type,int amount) {
        MasterDataSaver.saveDataToPlayerPref();
        print("Successful buy: "+type);
        successfullBuy_panel.GetComponent<popUpManagement>().showThePanel();
        successfullNotificationTxt.text="You have purchased "+amount+" "+type;
        successfullTransactionItemImage.sprite=iap_Sprits[getStarSpriteof(type)];
        successfullAmountTxt.text=amount.ToString();
    }
    /// <summary>
    /// Keys and powerups are priced in coins, bingo tickets and coins in gems; any other pairing is
    /// only logged. Example: a key pack of 3 costing 100 with 250 coins gives nCoins 150 and nKeys
    /// plus 3. The float price is compared to the int balance and cast to int when subtracted.
    /// </summary>
    public void commandToCallOnClick(string type,int amount,float priceingAmount,string transactionItemType,string SKU4IAP) {
        print("trying   "+type);
        switch(type) {
            case "key":
            if(transactionItemType=="coin") {
                if(MasterDataSaver.nCoins<priceingAmount) {
                    showlackpanel(type,amount,priceingAmount,transactionItemType,(int)priceingAmount-MasterDataSaver.nCoins);
                } else {
                    MasterDataSaver.nKeys+=amount;
                    MasterDataSaver.nCoins-=(int)priceingAmount;
                    print("old amount of "+transactionItemType+MasterDataSaver.nCoins);
                    print("new amount of "+type+MasterDataSaver.nKeys);
                    showSuccessfullBuy_panel(type,amount);
                }
            } else {
                print(type+" cannot be buy by "+transactionItemType);
            }
            break;
            // Besides the counter, the powerup is also handed to GamePowerupManager.
            case "power":
            if(transactionItemType=="coin") {
                if(MasterDataSaver.nCoins<priceingAmount) {
                    showlackpanel(type,amount,priceingAmount,transactionItemType,(int)priceingAmount-MasterDataSaver.nCoins);
                } else {
                    MasterDataSaver.nPowerUps+=amount;
                    GamePowerupManager.AddAPowerupByPurchasing(amount);
                    MasterDataSaver.nCoins-=(int)priceingAmount;
                    print("old amount of "+transactionItemType+MasterDataSaver.nCoins);
                    print("new amount of "+type+MasterDataSaver.nPowerUps);
                    showSuccessfullBuy_panel(type,amount);
                }
            } else {
                print(type+" cannot be buy by "+transactionItemType);
            }
            break;
            case "bingo":
            if(transactionItemType=="gem") {
                if(MasterDataSaver.nGems<priceingAmount) {
                    showlackpanel(type,amount,priceingAmount,transactionItemType,(int)priceingAmount-MasterDataSaver.nGems);
                } else {
                    MasterDataSaver.nBingoTickets+=amount;
                    MasterDataSaver.nGems-=(int)priceingAmount;
                    print("old amount of "+transactionItemType+MasterDataSaver.nCoins);
                    print("new amount of "+type+MasterDataSaver.nBingoTickets);
                    showSuccessfullBuy_panel(type,amount);
                }
            } else {
                print(type+" cannot be buy by "+transactionItemType);
            }
            break;
            case "coin":
            if(transactionItemType=="gem") {
                if(MasterDataSaver.nGems<priceingAmount) {
                    showlackpanel(type,amount,priceingAmount,transactionItemType,(int)priceingAmount-MasterDataSaver.nGems);
                } else {
                    MasterDataSaver.nCoins+=amount;
                    MasterDataSaver.nGems-=(int)priceingAmount;
                    print("old amount of "+transactionItemType+MasterDataSaver.nGems);
                    print("new amount of "+type+MasterDataSaver.nCoins);
                    showSuccessfullBuy_panel(type,amount);
                }
            } else {
                print(type+" cannot be buy by "+transactionItemType);
            }
            break;

            // Only starts the store flow; the gems themselves are added later by
            // OnPurchaseFlowFinishedAction.
            case "gem":
            print(SKU4IAP);
            if(isIntilized) {
                Debug.Log("-----IAP initialized");

                UM_InAppPurchaseManager.instance.Purchase(SKU4IAP);
            } else {
                Debug.Log("-----IAP NOT initialized");
            }
            break;
            // Starts the store flow when connected, and always calls PurchaseGems too.
            case "gem2":
            print(amount);

            if(isIntilized) {
                UM_InAppPurchaseManager.instance.Purchase(SKU4IAP);
            }

            PurchaseGems(amount);

            break;

        default:
            print(" invalid type trying to buy "+type);
            break;
        }
    }
    /// <summary>
    /// Callers pass 5, so productBuyBtns needs at least five entries. A null sprite hides the
    /// currency icon, which the gem category uses.
    /// </summary>
    private void AssaignTransectionIcon(int numberOfItems,Sprite transectionImage) {
        for(int i=0;i<numberOfItems;i++) {
            if(transectionImage==null) {
                productBuyBtns[i].transform.Find("lowerPanel/itemGivingImage").gameObject.SetActive(false);
            } else {
                productBuyBtns[i].transform.Find("lowerPanel/itemGivingImage").gameObject.SetActive(true);
                productBuyBtns[i].transform.Find("lowerPanel/itemGivingImage").gameObject.GetComponent<Image>().sprite=transectionImage;
            }
        }
    }
    /// <summary>
    /// Hides every button, collects the products of productType in table order into items, and then
    /// shows and configures the buttons.
    /// </summary>
    public void updateproductbuyBtns(string productType) {
        for(int i=0;i<productBuyBtns.Length;i++) {
            productBuyBtns[i].gameObject.SetActive(false);
        }
        if(productArray2use.Length<=0) {
            print("no product found");
            return;
        }
        ProductInfo[] items=new ProductInfo[productBuyBtns.Length];
        int index=-1;
        foreach(ProductInfo pro in productArray2use) {
            if(pro.type==productType) {
                index++;
                items[index]=pro;
            }
        }
        // An index of -1 means no product matched, so every button stays hidden.
        if(index==-1) {
            print("no product found of type "+productType);
            return;
        }
        for(int i=0;i<productBuyBtns.Length;i++) {
            productBuyBtns[i].gameObject.SetActive(true);
            // The product image is looked up by type plus amount, for example "coin" and 500 give
            // "coin500"; if there is no such sprite, the image is cleared and the name is logged.
            string spriteName=items[i].type+items[i].amount;
            int spriteIndex=getStarSpriteof(spriteName);
            if(spriteIndex==-1) {
                productBuyBtns[i].transform.Find("itemBuyingImage").gameObject.GetComponent<Image>().sprite=null;
                print("please make sure that a sprite nameed as "+spriteName+" available in resource folder");
            } else {
                productBuyBtns[i].transform.Find("itemBuyingImage").gameObject.GetComponent<Image>().sprite=iap_Sprits[spriteIndex];
            }
            productBuyBtns[i].transform.Find("AmountTxt").gameObject.GetComponent<Text>().text=items[i].amount+" "+items[i].type;
            productBuyBtns[i].transform.Find("lowerPanel/priceTxt").gameObject.GetComponent<Text>().text=items[i].priceingAmount+"";
            productName=items[i].type;
            print(productName);


            // Copied into locals declared inside the loop so that each listener captures its own
            // product's values instead of the shared loop variable i.
            string type=items[i].type;
            int amount=items[i].amount;
            float priceingAmount=items[i].priceingAmount;
            string transactionItemType=items[i].transactionItemType;
            string SKU4IAP=items[i].SKU4IAP;
            // Clearing first stops listeners from stacking when a category is opened again.
            productBuyBtns[i].GetComponent<Button>().onClick.RemoveAllListeners();
            productBuyBtns[i].GetComponent<Button>().onClick.AddListener(() => {
                commandToCallOnClick(type,amount,priceingAmount,transactionItemType,SKU4IAP);
            });
        }
        
    }
    /// <summary>
    /// Alpha 0 hides a tab's highlight; resetAllBtnPanelColour applies it to every tab before one
    /// is set to colour4Show.
    /// </summary>
    Color colour4Hide=new Color(255,255,255,0);
    Color colour4Show=new Color(255,255,255,255);
    /// <summary>
    /// coinPanel's image serves as the shared background. Each category copies its own panel's
    /// sprite onto it, and coin restores the sprite saved in Start.
    /// </summary>
    public void loadCoinInfo() {
        powerupInfoBtn.gameObject.SetActive(false);
        updateproductbuyBtns("coin");
        // Index 1 is used by the gem-priced categories (coin, bingo) and index 0 by the
        // coin-priced ones (key, power).
        AssaignTransectionIcon(5,transectionItemIcon[1]);
        gameObject.GetComponent<popUpManagement>().showThePanel();
        resetAllBtnPanelColour();
        coinBtnPanel.GetComponent<Image>().color=colour4Show;
        coinPanel.GetComponent<Image>().sprite=startIAPPanel;
    }
    public void loadgemInfo() {
        powerupInfoBtn.gameObject.SetActive(false);
        updateproductbuyBtns("gem");
        gameObject.GetComponent<popUpManagement>().showThePanel();
        AssaignTransectionIcon(5,null);
        resetAllBtnPanelColour();
        gemBtnPanel.GetComponent<Image>().color=colour4Show;
        coinPanel.GetComponent<Image>().sprite=gemPanel.GetComponent<Image>().sprite;
    }
    public void loadpowerInfo() {
        powerupInfoBtn.gameObject.SetActive(true);
        updateproductbuyBtns("power");
        gameObject.GetComponent<popUpManagement>().showThePanel();
        AssaignTransectionIcon(5,transectionItemIcon[0]);
        resetAllBtnPanelColour();
        powerBtnPanel.GetComponent<Image>().color=colour4Show;
        coinPanel.GetComponent<Image>().sprite=powerupPanel.GetComponent<Image>().sprite;
    }
    public void loadkeyInfo() {
        powerupInfoBtn.gameObject.SetActive(false);
        updateproductbuyBtns("key");
        gameObject.GetComponent<popUpManagement>().showThePanel();
        AssaignTransectionIcon(5,transectionItemIcon[0]);
        resetAllBtnPanelColour();
        keyBtnPanel.GetComponent<Image>().color=colour4Show;
        coinPanel.GetComponent<Image>().sprite=keyPanel.GetComponent<Image>().sprite;
    }
    public void loadbingoInfo() {
        powerupInfoBtn.gameObject.SetActive(false);
        updateproductbuyBtns("bingo");
        gameObject.GetComponent<popUpManagement>().showThePanel();
        AssaignTransectionIcon(5,transectionItemIcon[1]);
        resetAllBtnPanelColour();
        bingoBtnPanel.GetComponent<Image>().color=colour4Show;
        coinPanel.GetComponent<Image>().sprite=bTicketPanel.GetComponent<Image>().sprite;
    }
    public void resetAllBtnPanelColour() {
        bingoBtnPanel.GetComponent<Image>().color=colour4Hide;
        keyBtnPanel.GetComponent<Image>().color=colour4Hide;
        powerBtnPanel.GetComponent<Image>().color=colour4Hide;
        gemBtnPanel.GetComponent<Image>().color=colour4Hide;
        coinBtnPanel.GetComponent<Image>().color=colour4Hide;
    }
    /// <summary>
    /// An empty SKU4IAP leaves the slot's existing SKU unchanged.
    /// </summary>
    private void addNewProduct(string type,int amount,float priceingAmount,string transactionItemType, string SKU4IAP="") {
        productArray2use[productIndex].type=type;
        productArray2use[productIndex].amount=amount;
        productArray2use[productIndex].priceingAmount=priceingAmount;
        productArray2use[productIndex].transactionItemType=transactionItemType;
        if(SKU4IAP!=string.Empty)
            productArray2use[productIndex].SKU4IAP=SKU4IAP;
        productIndex++;
    }
    /// <summary>
    /// Linear search for the first sprite whose name compares equal to starNumber; returns its
    /// index, or -1 if none matches.
    /// </summary>
    public int getStarSpriteof(string starNumber) {
        bool found=false;
        int count=0;
        for(;count<iap_Sprits.Length;count++) {
            if(string.Compare(iap_Sprits[count].name,starNumber)==0) {
                found=true;
                break;
            }
        }
        return found ? count : -1;
    }
	
     /// <summary>
     /// Only runs when the last configured category was "gem". The amounts 20, 140, 250, 550 and
     /// 1600 each map to one FBCanvasPay package; any other amount does nothing.
     /// </summary>
     public void PurchaseGems(int amount)
     {
        if (productName == "gem")
        {
            switch (amount)
            {
                case 20:
                    FBCanvasPay.BuyGems(FBCanvasPay.GemPackage.Twenty);
                    break;
                case 140:
                    FBCanvasPay.BuyGems(FBCanvasPay.GemPackage.OneForty);
                    break;
                case 250:
                    FBCanvasPay.BuyGems(FBCanvasPay.GemPackage.TwoFifty);
                    break;
                case 550:
                    FBCanvasPay.BuyGems(FBCanvasPay.GemPackage.FiveFifty);
                    break;
                case 1600:
                    FBCanvasPay.BuyGems(FBCanvasPay.GemPackage.ThousandSix);
                    break;
                default:
                    break;
            }

        }
    }
}
