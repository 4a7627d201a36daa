using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class MyInAppPurchaseManager : MonoBehaviour, IStoreListener
{
    public static MyInAppPurchaseManager s_IAP;
    private IStoreController m_StoreController; // The Unity Purchasing system.
    private IExtensionProvider m_extensions;

    public bool CanBuy = false; //避免0.1秒中連點兩次被購買兩次，
    public bool IsInit = false;
    public GameObject m_FakeBuyUI;

    public Dictionary<string, List<MyGameItem>> m_VirtualGoodMap = new Dictionary<string, List<MyGameItem>>();

    private List<string> m_WaitPurchasedList = new List<string>();
    private List<string> m_PurchasedList = new List<string>();

    private int m_stageID;
    private bool m_isLoadScene;

    private bool m_isRestoring;
    private string m_amazonUserId;
    private bool isRestoration = true;
    public bool hasPreviousPurchase { get; private set; }

    private void Awake()
    {
        s_IAP = this;
    }

    public void Init()
    {
        if (!PlayerSaveData.s_PlayerData.IsLinkInternet)
        {
            CanBuy = false;
            IsInit = false;
            Debug.Log("IsLinkInternet = false 所以內購不可使用");
            return;
        }

        if (PlayerSaveData.s_PlayerData.IsPayment && !PlayerSaveData.s_PlayerData.IsPassPayment)
        {
            ConfigurationBuilder builder;
            builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()); //獲取 ConfigurationBuilder

            MyAPIManager.s_MyAPIManager.Call(false, "get_store_price_info", delegate (JSONObject obj)
            {
                if (obj.HasField("inapppurchase")) //商品表確認伺服器與本機一致OR有沒有該欄位
                {
                    List<JSONObject> item = obj.GetField("inapppurchase").list;
                    for (int i = 0; i < item.Count; i++)
                    {
                        #region -- PArseData --
                        string ProductId = item[i].GetField("product_id").str;
                        List<MyGameItem> myItemList = new List<MyGameItem>();

                        string[] itemArray = item[i].GetField("item").str.Split(';');
                        foreach (string value in itemArray)
                        {
                            if (value == string.Empty) continue;
                            string[] itemKeyValue = value.Split(',');
                            for (int j = 0; j < itemKeyValue.Length; j += 2)
                            {
                                myItemList.Add(new MyGameItem(int.Parse(itemKeyValue[j]), int.Parse(itemKeyValue[j + 1])));
                            }
                        }
                        #endregion

                        m_VirtualGoodMap.Add(ProductId, myItemList);
                        builder.AddProduct(ProductId, ProductType.NonConsumable);
                    }
                    UnityPurchasing.Initialize(this, builder);
                }
                else
                {
                    CanBuy = false;
                    IsInit = false;
                    Debug.LogError("商品清單錯誤所以內構初始化失敗");
                }
            });
        }
        else
        {
            CanBuy = true;
            IsInit = true;
            Debug.Log("跳過購買");
        }
    }

    public void BuyStoreItem(string goodid)
    {
        if (!CanBuy)
        {
            Debug.LogError("不可購買");
            return;
        }

        if (!IsInit)
        {
            Debug.LogError("初始化失敗");
            return;
        }

        CanBuy = false;
        if (PlayerSaveData.s_PlayerData.IsPassPayment)  //如果是【提審版】，則假購買，增加購買章節
        {
            OnFakeBuyItem(goodid);
            return;
        }

        Product m_Product = m_StoreController.products.WithID(goodid);

        if (m_Product != null && m_Product.availableToPurchase)
        {
            isRestoration = false;   //表示購買時不恢復購買            
            m_StoreController.InitiatePurchase(m_Product);
            MyAPIManager.s_MyAPIManager.SetLoadingActive(true);
        }
        else
        {
            Debug.LogError("目標商店沒有此商品或該商品被標示為不可購買");
            CanBuy = true;
        }
    }
    public void BuyStoreItem(string goodid, int stageID)  //要購買章節的時候呼叫
    {
        MyGameTools.ShowLog("購買關卡: " + stageID + ", productID: " + goodid);
        m_stageID = stageID;
        m_isLoadScene = true;
        m_isRestoring = false;
        BuyStoreItem(goodid);
    }
    public string GetPurchaseID(int requireItemID)
    {
        foreach (KeyValuePair<string, List<MyGameItem>> value in s_IAP.m_VirtualGoodMap)
        {

            foreach (MyGameItem item in value.Value)
            {
                if (requireItemID == item.itemID)
                {
                    return value.Key; //ProductId
                }
            }
        }

        return string.Empty;
    }

    // IStoreListener ----------------------------------------
    #region -- OnInitialized --
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_extensions = extensions;

        IsInit = true;
        CanBuy = true;
        Debug.Log("內購初始化成功");

        MyGameTools.ShowLog("以下是內購商品清單");
        foreach (var item in controller.products.all) // get all products added to purchasing module
        {
            MyGameTools.ShowLog(item.definition.storeSpecificId);
            if (item.hasReceipt && item.receipt != null && item.definition.type == ProductType.NonConsumable)
            {
                m_isRestoring = true;
                m_isLoadScene = false;
                MyGameTools.ShowLog("已購買商品" + item.definition.storeSpecificId + "收據" + item.receipt);
            }
        }
        MyGameTools.ShowLog("以上是內購商品清單");




        m_amazonUserId = m_extensions.GetExtension<IAmazonExtensions>().amazonUserId;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        IsInit = false;
        CanBuy = false;
        Debug.LogError("內購初始化失敗");//No ProductID available for purchase
    }
    #endregion
    #region -- ProcessPurchase -- //結帳結束後，此command會被呼叫 伺服器驗證並增加道具，
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        JSONObject jb = new JSONObject(e.purchasedProduct.receipt, -2, false, false);
        MyGameTools.ShowLog("##ANDROID## [ProcessPurchase] receiptJson:" + jb.ToString());

        Debug.Log("現在目標商店:" + jb.GetField("Store").str);
        if (jb.GetField("Store").str == "fake")
        {
            BuySuccess(e.purchasedProduct.definition.storeSpecificId);
            return PurchaseProcessingResult.Complete;
        }
        else if (jb.GetField("Store").str == "GooglePlay" || jb.GetField("Store").str == "AppleAppStore")
        {
            bool validProductPurchase = true;

            CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

            try
            {
                IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);

                MyGameTools.ShowLog("本地收據驗證內容:");
                foreach (IPurchaseReceipt item in result)
                {
                    MyGameTools.ShowLog(item.productID);
                    MyGameTools.ShowLog(item.purchaseDate.ToString());
                    MyGameTools.ShowLog(item.transactionID);
                }
            }
            catch (IAPSecurityException)
            {
                Debug.LogError("IAPSecurityException 選定的商店不支持本地驗證");
                validProductPurchase = false;
            }

            if (validProductPurchase)
            {
                Debug.Log("本地驗證成功");

                if (m_isRestoring == true && m_isLoadScene == false)
                {
                    MyGameTools.ShowLog("啟動恢復購買");
                }

#if UNITY_EDITOR
                OnServerReceiptValidation(e.purchasedProduct);
                return PurchaseProcessingResult.Complete;
#else
            OnServerReceiptValidation(e.purchasedProduct);
            return PurchaseProcessingResult.Pending;
#endif
            }
            else
            {
                Debug.LogError("本地驗證失敗");
                CanBuy = true;
                return PurchaseProcessingResult.Complete;
            }
        }
        else
        {
            if (m_isRestoring == true && m_isLoadScene == false)
            {
                MyGameTools.ShowLog("啟動恢復購買");
            }

#if UNITY_EDITOR
            OnServerReceiptValidation(e.purchasedProduct);
            return PurchaseProcessingResult.Complete;
#else
        OnServerReceiptValidation(e.purchasedProduct);
        return PurchaseProcessingResult.Pending;
#endif
        }
    }
    #endregion
    #region -- OnPurchaseFailed --
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        MyAPIManager.s_MyAPIManager.SetLoadingActive(false);
        Debug.LogError("商品ID: " + i.definition.storeSpecificId + " 購買失敗");
        if (p == PurchaseFailureReason.PurchasingUnavailable)       //該商品被UnityIAP標示為不可購買
        {
            Debug.LogError("錯誤訊息: PurchaseFailureReason.PurchasingUnavailable 該商品被UnityIAP標示為不可購買");
        }
        else if (p == PurchaseFailureReason.ExistingPurchasePending)   //在申請新的購買時舊的購買已經在進行中
        {
            Debug.LogError("錯誤訊息: PurchaseFailureReason.ExistingPurchasePending 在申請新的購買時舊的購買已經在進行");
        }
        else if (p == PurchaseFailureReason.ProductUnavailable)     //該商品在目標商店中被標示為不可購買。
        {
            Debug.LogError("錯誤訊息: PurchaseFailureReason.ProductUnavailable 該商品在目標商店中被標示為不可購買");
        }
        else if (p == PurchaseFailureReason.SignatureInvalid)      //購買收據的簽名驗證失敗
        {
            Debug.LogError("錯誤訊息: PurchaseFailureReason.SignatureInvalid 購買收據的簽名驗證失敗");
        }
        else if (p == PurchaseFailureReason.UserCancelled)    //用戶選擇取消操作而支付寶公司或不支付。
        {
            Debug.LogError("錯誤訊息: PurchaseFailureReason.UserCancelled 用戶選擇取消購買");
        }
        else if (p == PurchaseFailureReason.PaymentDeclined)    //付款失敗
        {
            Debug.LogError("錯誤訊息: PurchaseFailureReason.PaymentDeclined 付款失敗");
        }
        else if (p == PurchaseFailureReason.DuplicateTransaction)  //重覆交易錯誤。 該交易已經完成
        {
            Debug.LogError("錯誤訊息: PurchaseFailureReason.DuplicateTransaction 重覆交易錯誤該交易已經完成");

            CanBuy = true;
            BuySuccess(i.definition.storeSpecificId);
            return;
        }
        else if (p == PurchaseFailureReason.Unknown)
        {
            Debug.LogError("錯誤訊息: PurchaseFailureReason.Unknown 未知的錯誤");
        }

        MsgControlUI.s_MsgControlUI.setMsg("77545", false, null, false);

        if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl != null)  //如果是在關卡內購買配件出現問題
            MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.OnResumeGame();

        CanBuy = true;
    }
    #endregion --------------------------------------------------
    private void OnServerReceiptValidation(Product product)
    {
        if (m_WaitPurchasedList.Contains(product.definition.storeSpecificId))
            return;

        if (m_PurchasedList.Contains(product.definition.storeSpecificId))
            return;

        m_WaitPurchasedList.Add(product.definition.storeSpecificId);

        MyAPIManager.s_MyAPIManager.SetLoadingActive(false);

        int stageID = m_stageID;
        JSONObject jb = new JSONObject(product.receipt, -2, false, false);
        MyGameTools.ShowLog("[OnServerReceiptValidation] receiptJson:" + jb.ToString());

        if (jb.GetField("Store").str == "AmazonApps")
        {
            JSONObject jbLvA = new JSONObject(jb.GetField("Payload").str, -2, false, false);
            string receiptId = jbLvA.GetField("receiptId").str;
            MyGameTools.ShowLog("##ANDROID## [OnServerReceiptValidation] receiptId:" + receiptId);

            MyAPIManager.s_MyAPIManager.Call(false, "verify_amazon_play_shop", delegate (JSONObject obj)
                {
                    if (obj.HasField("error"))  //error
                    {
                        string errorCode = obj.GetField("error").str;
                        if (errorCode == "ERROR_0142")
                        {
                            Debug.LogError("product_id不存在");
                        }
                        else if (errorCode == "ERROR_5000")
                        {
                            #region 驗證成功
                            {
                                BuySuccess(product.definition.storeSpecificId);
                                CanBuy = true;
                                m_StoreController.ConfirmPendingPurchase(product);

                                if (m_isRestoring == true && m_isLoadScene == false)
                                {
                                    MyGameTools.ShowLog("恢復購買成功");
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            Debug.LogError("伺服器驗證購買失敗");
                        }
                    }
                    else
                    {
                        if (obj.HasField("app_purchase"))
                        {
                            #region 驗證成功
                            {
                                BuySuccess(product.definition.storeSpecificId);
                                CanBuy = true;
                                m_StoreController.ConfirmPendingPurchase(product);
                            }
                            #endregion
                        }
                    }
                }, m_amazonUserId, receiptId);
        }
        else if (jb.GetField("Store").str == "GooglePlay")
        {
            JSONObject jbLvA = new JSONObject(jb.GetField("Payload").str, -2, false, false);
            JSONObject jbLvB = new JSONObject(jbLvA.GetField("json").str, -2, false, false);
            string packageName = jbLvB.GetField("packageName").str;
            string ProductId = jbLvB.GetField("productId").str;
            string purchaseToken = jbLvB.GetField("purchaseToken").str;
            string orderId = jbLvB.GetField("orderId").str;
            MyGameTools.ShowLog("##ANDROID## [OnServerReceiptValidation] PackageName:" + packageName);
            MyGameTools.ShowLog("##ANDROID## [OnServerReceiptValidation] ProductId:" + ProductId);
            MyGameTools.ShowLog("##ANDROID## [OnServerReceiptValidation] PurchaseToken:" + purchaseToken);
            MyGameTools.ShowLog("##ANDROID## [OnServerReceiptValidation] OrderId:" + orderId);

            MyAPIManager.s_MyAPIManager.Call(false, "verify_google_play_shop", delegate (JSONObject obj)
                {
                    if (obj.HasField("error"))  //error
                    {
                        string errorCode = obj.GetField("error").str;
                        if (errorCode == "ERROR_0142")
                        {
                            Debug.LogError("product_id不存在");
                        }
                        else if (errorCode == "ERROR_5000")
                        {
                            #region 驗證成功
                            {
                                BuySuccess(product.definition.storeSpecificId);
                                CanBuy = true;
                                m_StoreController.ConfirmPendingPurchase(product);

                                if (m_isRestoring == true && m_isLoadScene == false)
                                {
                                    MyGameTools.ShowLog("恢復購買成功");
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            Debug.LogError("伺服器驗證購買失敗");
                        }
                    }
                    else
                    {
                        if (obj.HasField("app_purchase"))
                        {
                            #region 驗證成功
                            {
                                BuySuccess(ProductId);
                                CanBuy = true;
                                m_StoreController.ConfirmPendingPurchase(product);
                            }
                            #endregion
                        }
                    }
                }, packageName, ProductId, purchaseToken, stageID, orderId);
        }
        else
        {
            Debug.LogError("不支援此商店: " + jb.GetField("Store").str);
        }
    }

    public int GetClientPlatform()
    {//get platform
        int platformNumber = 0;

        if (Application.platform == RuntimePlatform.Android)
        {
            platformNumber = 1;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platformNumber = 2;
        }

        return platformNumber;
    }

    #region -- BuySuccess --
    private void BuySuccess(string ProductId)
    {
        if (m_VirtualGoodMap.ContainsKey(ProductId))
        {
            bool isBuyStage = false;
            for (int i = 0; i < m_VirtualGoodMap[ProductId].Count; i++)
            {
                int itemID = m_VirtualGoodMap[ProductId][i].itemID;
                int itemNumber = m_VirtualGoodMap[ProductId][i].itemNumber;

                if (GameItemStaticDate.s_GameItemMap[itemID].ItemType == 6)  //如果是章節【防止詳找錯關卡】
                {
                    isBuyStage = true;
                    MyGameTools.ShowLog("增加購買章節>> ItemID:" + itemID);
                    MyGameEventManager.s_MyGameEventManager.m_MyGameItemManager.AddGameItem(itemID, itemNumber, false);
                }
                else
                {
                    if (MyGameEventManager.s_MyGameEventManager.m_GameManagerControl != null)
                        MyGameEventManager.s_MyGameEventManager.m_GameManagerControl.OnBuySuccess(itemID, itemNumber);
                }
            }

            MyGameTools.ShowLog("購買成功 ProductId: " + ProductId);

            m_PurchasedList.Add(ProductId); //為了伺服器驗證購買的魚飼料和遊戲幣不重覆累加(目標:必須刪除伺服器驗證才能去除此塊程式)

            if (m_WaitPurchasedList.Contains(ProductId))
                m_WaitPurchasedList.Remove(ProductId);


            if (m_stageID == 0)
            {
                m_stageID = PlayerSaveData.s_PlayerData.IsChineseVer == false ? 120002 : 120003;
            }

            AppleRestorationCount++;

            if (isRestoration == true)  //處理恢復購買 【AppleMacOS、iOS專屬】
            {
                OnFinishAppleRestoreTransaction();
                return;
            }
            else
            {
                if (isBuyStage == true && m_isLoadScene == true)
                {
                    MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl.OnBuyStageSuccess(m_stageID);
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            MyGameTools.ShowLog("購買失敗 ====>找不到 ProductId: " + ProductId);
        }
        MyAPIManager.s_MyAPIManager.SetLoadingActive(false);
    }
    #endregion

    #region -- OnFakeBuyItem --
    private void OnFakeBuyItem(string goodid)
    {
        StartCoroutine(ieFakeBuyItem(goodid));
    }
    IEnumerator ieFakeBuyItem(string goodid)
    {
        MyGameTools.ShowLog("測試購買DEMO: Success");
        yield return null;

        BuySuccess(goodid);
    }
    #endregion

    #region IOS CallServerAddItem
    private void IOSCallServerAddItem(string ProductId) //啟動恢復，處理【AppleMacOS、iOS專屬】
    {
        BuySuccess(ProductId);
    }
    #endregion

    #region OnBtnRestore => Check for The same player assets
    public void OnShowRestoreUI()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXEditor)
        {
            return;
        }

        if (PlayerSaveData.s_PlayerData.IsTransactionRestored)
        {  //已轉移過，確保只能轉移一次
            return;
        }

        MsgControlUI.s_MsgControlUI.setMsg("77657", true, delegate (bool obj)
            {
                if (obj)
                {
                    s_IAP.OnBtnAppleRestore();
                }
            }, false);
    }

    public void OnBtnAppleRestore() //按下恢復
    {
        if (!IsInit)
        {
            Debug.Log("##IOS## RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            m_extensions.GetExtension<IAppleExtensions>().RestoreTransactions(AppleGetRestoreTransactions);
            MyAPIManager.s_MyAPIManager.SetLoadingActive(true);
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    private void AppleRefreshAppReceipt(string receipt)
    {//取得登入ID，在此呼叫RestoreTransactions則會出現登入Apple商店UI畫面，將此收據驗證後可以先轉移舊有資料
        MyGameTools.ShowLog("##IOS## [AppleRefreshAppReceipt] receipt:" + receipt);
        Debug.Log("Apple商店 登入/刷新訂單成功");
    }

    void AppleGetRestoreTransactions(bool result)
    {//取得訂單完成，此結果和Log都不會有付款發生，只有針對登入與驗證(includes the sandbox users login prompt)，若沒有發生restore則串流會死在此
        Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
        MyGameTools.ShowLog("##IOS## [AppleGetRestoreTransactions] result:" + result);

        isRestorationDone = result;

        MyAPIManager.s_MyAPIManager.SetLoadingActive(false);
    }

    private bool isRestorationDone; //取得訂單完成，此結果和Log都不會有付款發生，只有針對登入與驗證(includes the sandbox users login prompt)

    private int AppleRestorationCount = 0; //啟動恢復購買的次數【PS:預留給之後購買回呼要區分是M還是一般】


    private void OnFinishAppleRestoreTransaction() //這個方法只會被呼叫一次
    {
        if (!PlayerSaveData.s_PlayerData.IsTransactionRestored)
        {  //程式每次讀取讀進去後，可以做恢復時，將IsTransactionRestored設為true，並暫存至Json中
            PlayerSaveData.s_PlayerData.IsTransactionRestored = true;
            PlayerSaveData.s_PlayerData.OnPatchRecord((PlayerSaveData.s_PlayerData.IsChineseVer == false ? 120002 : 120003), true);
            PlayerSaveData.s_PlayerData.NowChapterID = (PlayerSaveData.s_PlayerData.IsChineseVer == false ? 120002 : 120003);

            MsgControlUI.s_MsgControlUI.setMsg("77654", false, delegate (bool obj)
                {
                    MyGameEventManager.s_MyGameEventManager.m_SceneManagerControl.OnLoadMenu(0);
                    MyAPIManager.s_MyAPIManager.SetLoadingActive(false);
                }, false);
        }

        isRestoration = false;
    }
    #endregion

    #region AddItem Test
    public void BuyTest1()
    {
        BuyStoreItem("test1");
    }
    public void BuyTest2()
    {
        BuyStoreItem("test2");
    }
    #endregion
}
