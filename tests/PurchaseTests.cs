/*
 * Drives MyInAppPurchaseManager through start-up, buying, failures, purchase checks and restoring
 * on iPhone, with StandInBilling told how to answer each purchase. Granted goods land in
 * MyGameItemManager's item bag, which Bag reads. Log lines read through Host.Logs or waited for
 * with Logged show which branch ran. The product list comes from the server, so stopping m_Server
 * before Init takes the failed start-up path. Message box texts are read with SettingsTests.Msg.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class PurchaseTests : World
{
    static MyInAppPurchaseManager Iap { get { return MyInAppPurchaseManager.s_IAP; } }

    static Dictionary<int, MyGameItem> Bag { get { return Hub.m_MyGameItemManager.MyGameItemBag; } }

    /// <summary>
    /// Some log lines appear only after asynchronous work, so Logged polls for up to 3 s. It
    /// returns false on timeout, so the assert fails rather than hanging.
    /// </summary>
    static bool Logged(string line) { return Host.RunUntil(() => Host.Logs.Contains(line), 3f); }

    [Fact]
    public void StoreStartsFromTheServerList()
    {
        // Each product id maps to a list of item id and count pairs, such as test2 giving 5 of
        // 1001 and 2 of 1002. GetPurchaseID is the reverse lookup from an item id: 1002 gives
        // test2, 6003 gives chapter3, and 3001, which no product grants, gives an empty string. A
        // normal boot shows no message box.
        Boot();
        Assert.True(Iap.IsInit && Iap.CanBuy);
        Assert.Equal(new[] { "test1", "test2", "chapter3" }, Iap.m_VirtualGoodMap.Keys);
        Assert.Equal(new[] { 1001, 5, 1002, 2 }, Iap.m_VirtualGoodMap["test2"].SelectMany(i => new[] { i.itemID, i.itemNumber }));
        Assert.Equal("test2", Iap.GetPurchaseID(1002));
        Assert.Equal("chapter3", Iap.GetPurchaseID(6003));
        Assert.Equal(string.Empty, Iap.GetPurchaseID(3001));
        Assert.Null(SettingsTests.Msg());
    }

    [Fact]
    public void StoreStaysOffOfflineOrWithoutAProductList()
    {
        // Offline, Init refuses to start and BuyStoreItem is refused. Online but with the server
        // stopped, Init fails with the map empty and both IsInit and CanBuy false.
        Save.IsLinkInternet = false;
        Boot();
        Assert.Contains("IsLinkInternet = false 所以內購不可使用", Host.Logs);
        Iap.BuyStoreItem("test1", 120003);
        Assert.Contains("Error: 不可購買", Host.Logs);
        Save.IsLinkInternet = true;
        m_Server.Stop();
        Iap.Init();
        Assert.True(Logged("Error: 商品清單錯誤所以內構初始化失敗"));
        Assert.True(!Iap.IsInit && !Iap.CanBuy && Iap.m_VirtualGoodMap.Count == 0);
    }

    [Fact]
    public void UnpaidPurchaseFailsAndResumes()
    {
        Boot();
        EnterStage(120002);
        GameManagerControl gm = Hub.m_GameManagerControl;
        gm.OnPauseGame();
        // With no answer set, test2 is declined. Right after the call, buying is locked and the
        // LoadingUI object exists. Once the failure message shows, buying is unlocked, the pause
        // is lifted, LoadingUI is gone and nothing has been granted.
        new GameObject("TestUI").AddComponent<TestUI>().test2();
        Assert.True(!Iap.CanBuy && GameObject.Find("LoadingUI") != null);
        Assert.Equal(MyLocalization.Get(77545), SettingsTests.Msg());
        Assert.Contains("Error: 錯誤訊息: PurchaseFailureReason.PaymentDeclined 付款失敗", Host.Logs);
        Assert.True(Iap.CanBuy && !gm.IsGamePause && GameObject.Find("LoadingUI") == null);
        Assert.Empty(Bag);
        // An unknown product id is only logged as unavailable and leaves CanBuy true.
        Iap.BuyStoreItem("nope");
        Assert.True(Iap.CanBuy && Host.Logs.Contains("Error: 目標商店沒有此商品或該商品被標示為不可購買"));
    }

    [Fact]
    public void PaidChapterOpensTheBuySuccessPage()
    {
        Boot();
        StandInBilling.AnswerPaid("fake");
        // The chapter purchase grants one item 6002 and then shows BuySuccessUI. Its button loads
        // chapter 120003.
        Iap.BuyStoreItem("test1", 120003);
        Assert.True(Host.RunUntil(() => GameObject.Find("BuySuccessUI") != null, 2f));
        Assert.Equal(1, Bag[6002].itemNumber);
        SettingsTests.Click(GameObject.Find("BtnBuySuccess").GetComponent<Button>());
        Assert.True(Host.RunUntil(() => Save.InGame));
        Assert.Equal(120003, Save.NowChapterID);
    }

    [Fact]
    public void DuplicateOrPaidItemsGoToTheGame()
    {
        Boot();
        EnterStage(120002);
        GameManagerControl gm = Hub.m_GameManagerControl;
        gm.OnPauseGame();
        // A DuplicateTransaction failure still grants the goods (5 of 1001 and 2 of 1002),
        // unpauses the game and shows no message. A paid repeat adds again, so 5 + 5 = 10 of item
        // 1001.
        StandInBilling.AnswerFailure(PurchaseFailureReason.DuplicateTransaction);
        new GameObject("TestUI").AddComponent<TestUI>().test2();
        Assert.True(Host.RunUntil(() => Bag.ContainsKey(1001), 2f));
        Assert.True(Bag[1001].itemNumber == 5 && Bag[1002].itemNumber == 2 && !gm.IsGamePause && Iap.CanBuy);
        Assert.False(MsgControlUI.s_MsgControlUI.IsActiveInHierarchy);
        StandInBilling.AnswerPaid("fake");
        Iap.BuyStoreItem("test2");
        Assert.True(Host.RunUntil(() => Bag[1001].itemNumber == 10, 2f));
    }

    [Fact]
    public void StorePaymentsThatFailTheChecksGrantNothing()
    {
        Boot();
        // These two store names each fail a different check, local validation and then server
        // validation. Either way, nothing reaches the bag, no success page appears after 1 s, and
        // buying stays possible.
        StandInBilling.AnswerPaid("GooglePlay");
        Iap.BuyStoreItem("test1");
        Assert.True(Logged("Error: 本地驗證失敗"));
        Assert.Contains("Error: IAPSecurityException 選定的商店不支持本地驗證", Host.Logs);
        Assert.True(Iap.CanBuy);
        StandInBilling.AnswerPaid("AmazonApps");
        Iap.BuyStoreItem("test1");
        Assert.True(Logged("Error: 伺服器驗證購買失敗"));
        Host.Run(1f);
        Assert.Empty(Bag);
        Assert.Null(GameObject.Find("BuySuccessUI"));
    }

    [Fact]
    public void IPhoneAsksToRestoreUntilRestored()
    {
        // On iPhone, boot asks to restore purchases (77657), and Yes runs the restore. With
        // nothing to restore, IsTransactionRestored stays false, so the restore row stays visible
        // and clickable.
        Host.Platform = RuntimePlatform.IPhonePlayer;
        Boot();
        Assert.Equal(MyLocalization.Get(77657), SettingsTests.Msg());
        MsgControlUI.s_MsgControlUI.OnBtnYes();
        string done = "RestorePurchases continuing: True. If no further messages, no purchases available to restore.";
        Assert.True(Logged(done));
        Assert.False(Save.IsTransactionRestored);
        Button restore = RestoreButton(SettingsTests.Panel(null));
        Assert.True(restore.transform.parent.gameObject.activeSelf && restore.interactable);
        // Logs are cleared so the next Logged cannot match the line left by the first restore.
        Host.Logs.Clear();
        SettingsTests.Click(restore);
        Assert.True(Logged(done));
        // OnShowRestoreUI asks again while IsTransactionRestored is false. Once it is true, it
        // shows no prompt and the restore button is no longer interactable.
        Iap.OnShowRestoreUI();
        Assert.Equal(MyLocalization.Get(77657), SettingsTests.Msg());
        MsgControlUI.s_MsgControlUI.OnBtnNo();
        Save.IsTransactionRestored = true;
        Iap.OnShowRestoreUI();
        Assert.Null(SettingsTests.Msg());
        Assert.False(RestoreButton(SettingsTests.Panel(null)).interactable);
    }

    static Button RestoreButton(SystemUIControl ui) { return Player.Get<Button>(ui, "m_RestoreButton"); }
}
