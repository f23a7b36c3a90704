using System.Linq;
using UnityEngine;
using Xunit;

// 两局之间: 天赋树, 选择商品, 商店
[Collection("Scene")]
public class BetweenRunsTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static ScienceTreeController Tree { get { return GameDataController._instance.m_ScienceTreeController; } }

    static LocalSelfJsonData Saved()
    {
        PlayerPrfsTools.Instance.GetUserData();
        return PlayerPrfsTools.PlayData;
    }

    static int SavedLevel(int markID)
    {
        ScienceTree_LeafRoot root = JsonUtility.FromJson<ScienceTree_LeafRoot>(Saved().scienceTreeCurLevel);
        return FileController.FindLeaf(ref root, markID).curLevel;
    }

    // 取名, 打开天赋树, 天赋点设为 points
    static ScienceTreeSonData OpenTree(int points, int markID)
    {
        Run("type infSetName 天赋");
        Run("call GameStrartController.InputFieldEnterEvent");
        Run("call GameStrartController.ShowScienceTree");
        Run("call ScienceTreeController.TestClearScienceTreePoint");
        Run("call ScienceTreeController.TestAddScienceTreePoint " + points);
        return GameDataController.ScienceTree_Datas.First(l => l.markID == markID);
    }

    [Fact]
    public void TalentPointsBuyALevelOfALeafAndTheLevelIsSaved()
    {
        ScienceTreeSonData leaf = OpenTree(5, 1005);
        int level = leaf.curLevel, saved = SavedLevel(1005), cost = leaf.listUpCost[level];

        leaf.btn.onClick.Invoke();
        Assert.True(Tree.objCost_Ok.activeSelf);
        Assert.Equal(leaf.name, Tree.txSkillName.text);
        Run("call ScienceTreeController.Pay");

        Assert.Equal(level + 1, leaf.curLevel);
        Assert.Equal(saved + 1, SavedLevel(1005));
        Assert.Equal(5 - cost, Saved().sciencePoint);
        Assert.Equal((5 - cost).ToString(), Tree.m_GameStrartController.txPoint.text);
    }

    [Fact]
    public void ALeafStopsAtItsLevelCap()
    {
        ScienceTreeSonData leaf = OpenTree(200, 1009);
        while (leaf.curLevel < leaf.maxLevel)
        {
            leaf.btn.onClick.Invoke();
            Run("call ScienceTreeController.Pay");
        }
        leaf.btn.onClick.Invoke();
        Assert.False(Tree.objCost_Ok.activeSelf);
        Assert.True(Tree.objCost_OnlyLook.activeSelf);
        Assert.Equal("Max", leaf.txLevel.text);
        Assert.Equal(leaf.maxLevel, SavedLevel(1009));
        Run("call ScienceTreeController.Cancel");
    }

    [Fact]
    public void TooFewTalentPointsOpenTheAdOfferAndSpendNothing()
    {
        ScienceTreeSonData leaf = OpenTree(0, 1012);
        int level = leaf.curLevel;
        Tree.objAdTab.SetActive(false);

        leaf.btn.onClick.Invoke();
        Run("call ScienceTreeController.Pay");

        Assert.True(Tree.objAdTab.activeSelf);
        Assert.False(Tree.objCostTable.activeSelf);
        Assert.Equal(level, leaf.curLevel);
        Assert.Equal(0, Saved().sciencePoint);
        Tree.objAdTab.SetActive(false);
    }

    static void OpenGoods()
    {
        OpenTree(0, 1001);
        Run("click Tab_GoodsSelect");
    }

    [Fact]
    public void EightGoodsAreChosenAndSavedAndFewerAreRefused()
    {
        GameDataController.itemSelectDatas[1009].tag_unlock = true;
        OpenGoods();
        bool btc = GameDataController.itemSelectDatas[1001].tag_sell;
        Assert.Equal(8, GameDataController._instance.goodsCount);

        Run("click GoodsSelect/tfContent " + (btc ? 1 : 9));
        Assert.Equal(7, GameDataController._instance.goodsCount);
        Run("click Tab_ScienceTree");
        Assert.True(Tree.m_GoodsSelect.objSelect.activeSelf);
        Assert.Equal("Tab_GoodsSelect", Tree.m_ScienceTreeTabBtnController.curTab.name);

        Run("click GoodsSelect/tfContent " + (btc ? 9 : 1));
        Run("click Tab_ScienceTree");
        Assert.Equal("Tab_ScienceTree", Tree.m_ScienceTreeTabBtnController.curTab.name);
        Assert.Equal(!btc, GameDataController.itemSelectDatas[1001].tag_sell);
        GoodsStateList saved = JsonUtility.FromJson<GoodsStateList>(Saved().goodsState);
        Assert.Equal(!btc, FileController.FindGoodsState(ref saved, 1001).tag_sell);
        Assert.Equal(btc, FileController.FindGoodsState(ref saved, 1009).tag_sell);
    }

    [Fact]
    public void ANinthOrALockedGoodIsRefused()
    {
        GameDataController.itemSelectDatas[1009].tag_unlock = true;
        OpenGoods();
        int locked = GameDataController.itemDatas.FindIndex(d => !d.tag_unlock) + 1;
        int unsold = GameDataController.itemDatas.FindIndex(d => d.tag_unlock && !d.tag_sell) + 1;

        Run("click GoodsSelect/tfContent " + locked);
        Assert.Equal(LanguageController.GetText("tx_code_NeedUnlockHint"), Tree.txHint.text);
        Run("click GoodsSelect/tfContent " + unsold);
        Assert.Equal(LanguageController.GetText("tx_code_eightItemHint"), Tree.txHint.text);
        Assert.Equal(8, GameDataController._instance.goodsCount);
        Run("click Tab_ScienceTree");
    }

    static void OpenStore(int diamonds)
    {
        Run("type infSetName 商店");
        Run("call GameStrartController.InputFieldEnterEvent");
        Run("call GameStrartController.ShowStore");
        Run("call ScienceTreeController.TestClearDiamond");
        Run("call ScienceTreeController.TestAddDiamond " + diamonds);
    }

    [Fact]
    public void BuyingDiamondsOrRemovingAdsAsksForPaymentAndUnpaidCreditsNothing()
    {
        OpenStore(0);
        Run("click StoreDiamond/tfContent 3");
        Assert.Equal(int.Parse(GameDataController.StoreGoodsDiamond_Data[2].goodsCode), PaymentStandIn.Orders.Last());
        Assert.False(GameDataController._instance.m_StoreCtrl.objLoading.activeSelf);
        Assert.Equal(0, Saved().diamond);

        Run("call Pay.Buy 200007");
        Assert.Equal(200007, PaymentStandIn.Orders.Last());
        Assert.False(Saved().tag_deleteAD);
    }

    [Fact]
    public void APaidOrderCreditsItsProduct()
    {
        OpenStore(0);
        PaymentStandIn.WillPay = true;
        try
        {
            Run("click StoreDiamond/tfContent 2");
            Run("call Pay.Buy 200007");
        }
        finally { PaymentStandIn.WillPay = false; }
        StoreGoodsDiamondData pack = GameDataController.StoreGoodsDiamond_Data[1];
        Assert.Equal(pack.fixedValue + pack.exValue, Saved().diamond);
        Assert.False(GameDataController._instance.m_StoreCtrl.objLoading.activeSelf);
        Assert.True(Saved().tag_deleteAD);
        Run("call UIController.TestAddAD");
    }

    [Fact]
    public void DiamondsExchangeForTalentPointsAndTooFewAreRefused()
    {
        OpenStore(60);
        Run("call ScienceTreeController.TestClearScienceTreePoint");
        Run("call StoreCtrl.ShowStoreTalent");
        StoreGoodsTalentData offer = GameDataController.StoreGoodsTalent_Data[0];

        Run("click StoreTalent/tfContent 1");
        Run("call StoreDiamondExchangeTalent.ExChange");
        Assert.Equal(60 - offer.cost, Saved().diamond);
        Assert.Equal(offer.fixedValue + offer.exValue, Saved().sciencePoint);

        Run("click StoreTalent/tfContent 1");
        Run("call StoreDiamondExchangeTalent.ExChange");
        Assert.Equal(60 - offer.cost, Saved().diamond);
        Assert.Equal(offer.fixedValue + offer.exValue, Saved().sciencePoint);
        Assert.Equal(LanguageController.GetText("tx_code_heirloomNotEnoughDiamond"), Tree.txHint.text);
    }
}
