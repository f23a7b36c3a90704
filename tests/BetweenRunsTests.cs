/*
 * Drives the between-run part of the game through text commands sent to EngineHost.Execute (type,
 * call, click, wait, show), and reads results from live game objects and from the save returned by
 * Saved(). Helpers such as OpenTree, OpenStore, OpenAtFamilyLevel, Treasures and StartRun put the
 * scene into a known state before each check. The tests cover talent-tree purchases, goods
 * selection, the diamond and heirloom store, family influence, heirloom skills, ads, sharing and
 * the guides. All tests share one scene and the static tables on GameDataController. Tests that
 * change shared data therefore restore it in finally blocks or switch tabs and panels back at the
 * end, and later tests depend on that cleanup.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// 两局之间: 天赋树, 选择商品, 商店, 家族势力, 传家宝, 广告, 分享, 引导
[Collection("Scene")]
public class BetweenRunsTests
{
    /// <summary>
    /// Every scene action is sent to EngineHost.Execute as one text command. The returned string is
    /// that command's output, which some tests search, for example the "show HeirloomCtrl" listing
    /// and the "error" check.
    /// </summary>
    static string Run(string command) { return EngineHost.Execute(command); }

    /// <summary>
    /// Looked up through GameDataController._instance on every access, so it always follows the
    /// scene's current tree controller.
    /// </summary>
    static ScienceTreeController Tree { get { return GameDataController._instance.m_ScienceTreeController; } }

    static LocalSelfJsonData Saved()
    {
        // GetUserData is called before PlayData is returned, and the tests treat the result as the
        // saved state rather than as a value they just assigned.
        PlayerPrfsTools.Instance.GetUserData();
        return PlayerPrfsTools.PlayData;
    }

    static int SavedLevel(int markID)
    {
        // scienceTreeCurLevel is a JSON string, so it is parsed into a ScienceTree_LeafRoot.
        // FindLeaf then looks up the entry for markID, which lets tests compare the saved level
        // with the live leaf.
        ScienceTree_LeafRoot root = JsonUtility.FromJson<ScienceTree_LeafRoot>(Saved().scienceTreeCurLevel);
        return FileController.FindLeaf(ref root, markID).curLevel;
    }

    // 取名, 打开天赋树, 天赋点设为 points
    static ScienceTreeSonData OpenTree(int points, int markID)
    {
        // The steps run in a fixed order: the name is entered, the tree is shown, then points are
        // cleared before they are added. This makes the balance exactly equal to points, whatever
        // earlier tests left.
        Run("type infSetName 天赋");
        Run("call GameStrartController.InputFieldEnterEvent");
        Run("call GameStrartController.ShowScienceTree");
        Run("call ScienceTreeController.TestClearScienceTreePoint");
        Run("call ScienceTreeController.TestAddScienceTreePoint " + points);
        // Returns the live table entry, not a copy of the save. First throws if no leaf has this
        // markID, so every ID passed here must exist in ScienceTree_Datas.
        return GameDataController.ScienceTree_Datas.First(l => l.markID == markID);
    }

    [Fact]
    public void TalentPointsBuyALevelOfALeafAndTheLevelIsSaved()
    {
        ScienceTreeSonData leaf = OpenTree(5, 1005);
        // The values are read before buying. listUpCost is indexed by the current level, so a leaf
        // at level 0 costs listUpCost[0]. With 5 points and a cost of 2, the expected balance
        // afterwards is 3.
        int level = leaf.curLevel, saved = SavedLevel(1005), cost = leaf.listUpCost[level];

        // Clicking the leaf opens the buy panel (objCost_Ok) titled with the leaf's name, and Pay
        // then commits the purchase.
        leaf.btn.onClick.Invoke();
        Assert.True(Tree.objCost_Ok.activeSelf);
        Assert.Equal(leaf.name, Tree.txSkillName.text);
        Run("call ScienceTreeController.Pay");

        // Four views of one purchase must agree: the live level, the saved level, the saved point
        // balance and the points label on the start screen.
        Assert.Equal(level + 1, leaf.curLevel);
        Assert.Equal(saved + 1, SavedLevel(1005));
        Assert.Equal(5 - cost, Saved().sciencePoint);
        Assert.Equal((5 - cost).ToString(), Tree.m_GameStrartController.txPoint.text);
    }

    [Fact]
    public void ALeafStopsAtItsLevelCap()
    {
        // With 200 points the loop buys one level per click-and-Pay until maxLevel. It relies on
        // each Pay raising curLevel by one.
        ScienceTreeSonData leaf = OpenTree(200, 1009);
        while (leaf.curLevel < leaf.maxLevel)
        {
            leaf.btn.onClick.Invoke();
            Run("call ScienceTreeController.Pay");
        }
        // At the cap, a click shows the view-only panel (objCost_OnlyLook) instead of the buy
        // panel, and the level label reads "Max". Cancel closes the panel so the next test does
        // not start with it open.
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
        // With zero points, Pay must show the ad offer and hide the cost table. objAdTab is
        // switched off first so the assertion proves that Pay opened it. It is switched off again
        // at the end for the tests that follow.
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

    // 旧版本天赋树的存档: 重置一次, 退还天赋点并记下新版本; 之后再买的等级不再被重置
    [Fact]
    public void AnOldTreeVersionIsResetOnceAndLaterLevelsStay()
    {
        // Buys one level of 1005 first, so the reset has a level to take back.
        ScienceTreeSonData leaf = OpenTree(5, 1005);
        leaf.btn.onClick.Invoke();
        Run("call ScienceTreeController.Pay");
        // Writing an older version string into the in-memory save makes ReturnPoint reset the
        // tree. The saved level returns to 0, and the saved version becomes
        // GameDataController.scienceTreeVersion.
        PlayerPrfsTools.PlayData.scienceTreeVersion = "V1.0.0";
        Run("call ScienceTreeController.ReturnPoint");
        Assert.Equal(0, SavedLevel(1005));
        Assert.Equal(GameDataController.scienceTreeVersion, Saved().scienceTreeVersion);

        // In the second round the saved version already matches. Buying a level and calling
        // ReturnPoint again must therefore leave level 1 and the point balance untouched.
        leaf.btn.onClick.Invoke();
        Run("call ScienceTreeController.Pay");
        int points = Saved().sciencePoint;
        Run("call ScienceTreeController.ReturnPoint");
        Assert.Equal(1, SavedLevel(1005));
        Assert.Equal(points, Saved().sciencePoint);
    }

    static void OpenGoods()
    {
        // OpenTree is used only to reach the tree screen with zero points. Its returned leaf is
        // ignored, and 1001 is just an ID that exists.
        OpenTree(0, 1001);
        Run("click Tab_GoodsSelect");
    }

    [Fact]
    public void EightGoodsAreChosenAndSavedAndFewerAreRefused()
    {
        // Item 1009 is forced unlocked so that it can take the place of 1001. The selection starts
        // with eight goods chosen.
        GameDataController.itemSelectDatas[1009].tag_unlock = true;
        OpenGoods();
        // btc records whether 1001 is chosen now, so the test works from either state. If 1001 is
        // chosen, clicking position 1 drops the count to 7 and clicking position 9 brings it back
        // to 8 with 1009. If it is not chosen, positions 9 and 1 swap the other way.
        bool btc = GameDataController.itemSelectDatas[1001].tag_sell;
        Assert.Equal(8, GameDataController._instance.goodsCount);

        Run("click GoodsSelect/tfContent " + (btc ? 1 : 9));
        Assert.Equal(7, GameDataController._instance.goodsCount);
        // With only seven goods chosen, leaving for the tree tab is refused: the goods panel stays
        // selected and curTab stays Tab_GoodsSelect.
        Run("click Tab_ScienceTree");
        Assert.True(Tree.m_GoodsSelect.objSelect.activeSelf);
        Assert.Equal("Tab_GoodsSelect", Tree.m_ScienceTreeTabBtnController.curTab.name);

        // Once eight goods are chosen again, the tab switch succeeds. The saved goodsState JSON
        // must then hold the swapped tag_sell flags for both items.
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
        // FindIndex is zero-based while click positions are one-based, hence the +1. If the first
        // locked item is at index 4, the click goes to child 5.
        int locked = GameDataController.itemDatas.FindIndex(d => !d.tag_unlock) + 1;
        int unsold = GameDataController.itemDatas.FindIndex(d => d.tag_unlock && !d.tag_sell) + 1;

        // A locked item is refused with the unlock hint. An unlocked but unchosen item is refused
        // with the eight-item hint because eight are already chosen. The count stays 8 either way.
        Run("click GoodsSelect/tfContent " + locked);
        Assert.Equal(LanguageController.GetText("tx_code_NeedUnlockHint"), Tree.txHint.text);
        Run("click GoodsSelect/tfContent " + unsold);
        Assert.Equal(LanguageController.GetText("tx_code_eightItemHint"), Tree.txHint.text);
        Assert.Equal(8, GameDataController._instance.goodsCount);
        Run("click Tab_ScienceTree");
    }

    static void OpenStore(int diamonds)
    {
        // Same order as OpenTree, but it opens the store and sets the diamond balance to exactly
        // diamonds.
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
        // Clicking the third diamond pack (index 2 in the table) must place an order whose number
        // is that pack's goodsCode. Because it is not paid, the loading overlay is hidden again
        // and no diamonds arrive.
        Run("click StoreDiamond/tfContent 3");
        Assert.Equal(int.Parse(GameDataController.StoreGoodsDiamond_Data[2].goodsCode), PaymentStandIn.Orders.Last());
        Assert.False(GameDataController._instance.m_StoreCtrl.objLoading.activeSelf);
        Assert.Equal(0, Saved().diamond);

        // Pay.Buy can be called directly with a product number. Unpaid, order 200007 leaves
        // tag_deleteAD false; the paid test below checks that the same order sets it.
        Run("call Pay.Buy 200007");
        Assert.Equal(200007, PaymentStandIn.Orders.Last());
        Assert.False(Saved().tag_deleteAD);
    }

    [Fact]
    public void APaidOrderCreditsItsProduct()
    {
        OpenStore(0);
        // WillPay is switched on only around the two purchases and cleared in finally, so a
        // failing call cannot leave later store tests paying automatically.
        PaymentStandIn.WillPay = true;
        try
        {
            Run("click StoreDiamond/tfContent 2");
            Run("call Pay.Buy 200007");
        }
        finally { PaymentStandIn.WillPay = false; }
        StoreGoodsDiamondData pack = GameDataController.StoreGoodsDiamond_Data[1];
        // The balance started at 0, so after the second pack (index 1) it must equal exactly that
        // pack's fixedValue plus exValue.
        Assert.Equal(pack.fixedValue + pack.exValue, Saved().diamond);
        Assert.False(GameDataController._instance.m_StoreCtrl.objLoading.activeSelf);
        Assert.True(Saved().tag_deleteAD);
        Run("call UIController.TestAddAD");
    }

    [Fact]
    public void DiamondsExchangeForTalentPointsAndTooFewAreRefused()
    {
        // The test expects 60 diamonds to cover the first talent offer once but not twice. With a
        // cost of 50, the first exchange leaves 10 diamonds and the second is refused.
        OpenStore(60);
        Run("call ScienceTreeController.TestClearScienceTreePoint");
        Run("call StoreCtrl.ShowStoreTalent");
        StoreGoodsTalentData offer = GameDataController.StoreGoodsTalent_Data[0];

        Run("click StoreTalent/tfContent 1");
        Run("call StoreDiamondExchangeTalent.ExChange");
        Assert.Equal(60 - offer.cost, Saved().diamond);
        // Talent points were cleared beforehand, so the saved balance must equal the offer's
        // fixedValue plus exValue.
        Assert.Equal(offer.fixedValue + offer.exValue, Saved().sciencePoint);

        Run("click StoreTalent/tfContent 1");
        Run("call StoreDiamondExchangeTalent.ExChange");
        // A refused exchange changes neither diamonds nor points and shows the not-enough-diamond
        // hint.
        Assert.Equal(60 - offer.cost, Saved().diamond);
        Assert.Equal(offer.fixedValue + offer.exValue, Saved().sciencePoint);
        Assert.Equal(LanguageController.GetText("tx_code_heirloomNotEnoughDiamond"), Tree.txHint.text);
    }

    /// <summary>
    /// Short paths to the live player and to the heirloom event handler. Both are read through
    /// GameDataController._instance on each access.
    /// </summary>
    static Player P { get { return GameDataController._instance.m_Player; } }

    static HeirloomSpecialEvent Heirloom { get { return GameDataController._instance.m_UIController.m_HeirloomSpecialEvent; } }

    static void StartRun()
    {
        // The name is set directly in the save instead of through the input field. The
        // three-second wait lets the start of the run finish before anything is read.
        PlayerPrfsTools.PlayData.name = "两局";
        Run("call GameStrartController.StartNormalGame");
        Run("wait 3");
    }

    static long LeafValue(ScienceTreeSonData leaf)
    {
        // listLevelProperty holds one entry per level, so level n reads entry n-1 and level 0 adds
        // nothing. At curLevel 2 the value is listLevelProperty[1], converted to long.
        return leaf.curLevel == 0 ? 0 : Convert.ToInt64(leaf.listLevelProperty[leaf.curLevel - 1]);
    }

    [Fact]
    public void ALeafsLevelAppliesAtTheNextRunsStart()
    {
        // With 100 points, the loop buys at most one more level of the money and room leaves. The
        // retire leaf is not bought, so whatever level it already has must still show up in
        // year_Max.
        ScienceTreeSonData money = OpenTree(100, 1004);
        ScienceTreeSonData room = GameDataController.ScienceTree_Datas.First(l => l.markID == 1001);
        ScienceTreeSonData retire = GameDataController.ScienceTree_Datas.First(l => l.markID == 1009);
        foreach (ScienceTreeSonData leaf in new[] { money, room })
            if (leaf.curLevel < leaf.maxLevel)
            {
                leaf.btn.onClick.Invoke();
                Run("call ScienceTreeController.Pay");
            }
        // The talent screen is closed and tag_unlockRollIdentity is cleared before the run is
        // started.
        Run("call ScienceTreeController.CloseTalent");
        PlayerPrfsTools.PlayData.tag_unlockRollIdentity = false;

        StartRun();
        // Each run-start value is a base plus the leaf's current property: 100000 for money, 100
        // for item_MaxCount and 70 for year_Max.
        Assert.Equal(100000 + LeafValue(money), P.money);
        Assert.Equal(100 + LeafValue(room), P.item_MaxCount);
        Assert.Equal(70 + LeafValue(retire), P.year_Max);
    }

    // 家族等级 level 时打开天赋树, 回到天赋树页签; 家族势力的锁随等级 (到了等级的, 解锁记为已有, 不再引导)
    static void OpenAtFamilyLevel(int points, int level)
    {
        OpenTree(points, 1001);
        // familyLevel is set after the tree is open, and the influence unlock flag is derived from
        // it through unlockInfluenceLv. The next test shows level 12 opening the influence tab and
        // level 11 not opening it.
        GameDataController.familyLevel = level;
        PlayerPrfsTools.PlayData.tag_unlockFamilyInfluence = level >= Tree.unlockInfluenceLv;
        Tree.CheckUnlockFamilyInfluence();
        // Ending on Tab_ScienceTree gives every caller the same starting tab.
        Run("click Tab_ScienceTree");
    }

    /// <summary>
    /// The selected tab's name shows whether a tab click was accepted, because a refused click
    /// leaves curTab unchanged.
    /// </summary>
    static string CurTab { get { return Tree.m_ScienceTreeTabBtnController.curTab.name; } }

    [Fact]
    public void InfluenceOpensFromFamilyLevel12AndHeirloomsFrom16()
    {
        // 锁盖着家族势力页签, 从哪个页签都到不了它
        OpenAtFamilyLevel(0, 11);
        // The heirloom unlock flag is cleared so that only the family level decides the heirloom
        // checks below.
        PlayerPrfsTools.PlayData.tag_unlockHeirloom = false;
        // A refused click keeps the tab the player came from. From the tree tab it stays on the
        // tree, and from the goods tab it stays on goods, with the lock hint shown.
        Run("click Tab_Influence");
        Assert.Equal("Tab_ScienceTree", CurTab);
        Run("click Tab_GoodsSelect");
        Run("click Tab_Influence");
        Assert.Equal("Tab_GoodsSelect", CurTab);
        Assert.Equal(LanguageController.GetText("tx_code_unlockScienceInfluence"), Tree.txHint.text);
        OpenAtFamilyLevel(0, 12);
        Run("click Tab_Influence");
        Assert.Equal("Tab_Influence", CurTab);

        Run("click Tab_ScienceTree");
        // The heirloom tab reads familyLevel at click time: 15 is refused with the heirloom hint,
        // and 16 opens the tab.
        GameDataController.familyLevel = 15;
        Run("click Tab_Heirloom");
        Assert.Equal("Tab_ScienceTree", CurTab);
        Assert.Equal(LanguageController.GetText("tx_code_unlockHeirloom"), Tree.txHint.text);
        GameDataController.familyLevel = 16;
        Run("click Tab_Heirloom");
        Assert.Equal("Tab_Heirloom", CurTab);
        Run("click Tab_ScienceTree");
        // familyLevel was overwritten above, so SetFamilyLevel is called at the end. Other tests
        // that change the level end the same way.
        FileController.SetFamilyLevel();
    }

    /// <summary>
    /// Index i is zero-based, while tfContent click positions are one-based, so Node(0) is clicked
    /// as position 1.
    /// </summary>
    static FamilyInfluenceItem Node(int i) { return GameDataController.FamilyInfluenceItem_Data[i]; }

    static int SavedNodeLevel(int markID)
    {
        // Same lookup as SavedLevel, but for the family influence levels saved as JSON in
        // familyInfItemCurLevel.
        FamilyInfluenceItem_Root root = JsonUtility.FromJson<FamilyInfluenceItem_Root>(Saved().familyInfItemCurLevel);
        return FileController.FindFamilyInfluenceLeaf(ref root, markID).curLevel;
    }

    [Fact]
    public void AnInfluenceNodeBoughtWithTalentPointsIsSavedAndItsGoodComesAtTheNextRun()
    {
        // The Gouliang good is locked and node 0 reset, so buying node 0 is the only thing that
        // can unlock it. Exactly Node(0).cost points are given, so the purchase leaves 0.
        ItemData good = GameDataController.itemDatas.First(d => d.m_ItemName == ItemName.Gouliang);
        good.tag_unlock = false;
        Node(0).curLevel = 0;
        OpenAtFamilyLevel(Node(0).cost, 12);
        Run("click Tab_Influence");

        Run("click FamilyInfluenceController/tfContent 1");
        Assert.Equal(1, Node(0).curLevel);
        Assert.Equal(1, SavedNodeLevel(Node(0).markID));
        Assert.Equal(0, Saved().sciencePoint);
        // The purchase does not unlock the good right away. The unlock happens at the next run
        // start and is then also written to the saved goodsState.
        Assert.False(good.tag_unlock);
        Run("click Tab_ScienceTree");

        StartRun();
        Assert.True(good.tag_unlock);
        GoodsStateList goods = JsonUtility.FromJson<GoodsStateList>(Saved().goodsState);
        Assert.True(FileController.FindGoodsState(ref goods, good.ID).tag_unlock);
    }

    [Fact]
    public void AnInfluenceNodeNeedsTheOneBeforeItAndEnoughPoints()
    {
        // Node 0 is owned, nodes 1 and 2 are not, and the balance is one point short of node 1's
        // cost. Each refusal below is then caused by exactly one missing requirement.
        Node(0).curLevel = 1;
        Node(1).curLevel = Node(2).curLevel = 0;
        OpenAtFamilyLevel(Node(1).cost - 1, 12);
        Run("click Tab_Influence");
        Tree.objAdTab.SetActive(false);

        // Position 3 (node 2) is refused because node 1 is not owned. Position 2 (node 1) fails on
        // points and opens the ad offer. Neither node gains a level and no points are spent.
        Run("click FamilyInfluenceController/tfContent 3");
        Assert.Equal(LanguageController.GetText("tx_code_FamilyInfluenceNeedFormer"), Tree.txHint.text);
        Run("click FamilyInfluenceController/tfContent 2");
        Assert.True(Tree.objAdTab.activeSelf);
        Assert.Equal(0, Node(1).curLevel + Node(2).curLevel);
        Assert.Equal(Node(1).cost - 1, Saved().sciencePoint);
        Tree.objAdTab.SetActive(false);
        Run("click Tab_ScienceTree");
    }

    [Fact]
    public void EachInfluenceNodeUnlocksItsThingAtRunStart()
    {
        // Snapshots node levels and the tag_show flags of industries, cars and houses, so that
        // finally can restore these shared tables whatever the assertions do.
        int[] levels = GameDataController.FamilyInfluenceItem_Data.Select(n => n.curLevel).ToArray();
        var industries = GameDataController.IndustryDatas.Select(d => d.tag_show).ToArray();
        var cars = GameDataController.Payment_Car_Datas.Select(d => d.tag_show).ToArray();
        var houses = GameDataController.Payment_DwellingHouse_Datas.Select(d => d.tag_show).ToArray();
        try
        {
            // Every node is set to level 1, and a single run start must then apply them all: the
            // listed goods, industries, cars and houses appear, the three appointment persons lose
            // their flag, and both creation counts become 2.
            foreach (FamilyInfluenceItem node in GameDataController.FamilyInfluenceItem_Data) node.curLevel = 1;
            StartRun();
            Assert.True(GameDataController.itemDatas.Where(d => d.m_ItemName == ItemName.Baobao || d.m_ItemName == ItemName.Wanju).All(d => d.tag_unlock));
            Assert.Equal(3, GameDataController.IndustryDatas.Count(d => d.tag_show && (d.m_IndustryName == IndustryName.ZhiYaoChang
                || d.m_IndustryName == IndustryName.XinPianChang || d.m_IndustryName == IndustryName.RenGongZhiNeng)));
            Assert.True(GameDataController.Payment_Car_Datas.Where(d => new[] { 1001, 1003, 1005 }.Contains(d.ID)).All(d => d.tag_show));
            Assert.True(GameDataController.Payment_DwellingHouse_Datas.Where(d => new[] { 1001, 1005, 1009 }.Contains(d.ID)).All(d => d.tag_show));
            Assert.False(new[] { 3001, 3002, 3003 }.Any(id => GameDataController.Appointment_Persons_Datas[id].tag_BelongFamilyInfluence));
            Assert.Equal(2, GameDataController._instance.allowCreateCompanyCount);
            Assert.Equal(2, GameDataController._instance.allowCreateBallTeamCount);
        }
        finally
        {
            for (int i = 0; i < levels.Length; i++) Node(i).curLevel = levels[i];
            for (int i = 0; i < industries.Length; i++) GameDataController.IndustryDatas[i].tag_show = industries[i];
            for (int i = 0; i < cars.Length; i++) GameDataController.Payment_Car_Datas[i].tag_show = cars[i];
            for (int i = 0; i < houses.Length; i++) GameDataController.Payment_DwellingHouse_Datas[i].tag_show = houses[i];
            // These persons' flags and the two counts are restored to fixed values (true, and 1),
            // not to snapshots, so the test assumes those were the starting values.
            foreach (int id in new[] { 3001, 3002, 3003 }) GameDataController.Appointment_Persons_Datas[id].tag_BelongFamilyInfluence = true;
            GameDataController._instance.allowCreateCompanyCount = GameDataController._instance.allowCreateBallTeamCount = 1;
        }
    }

    static HeirloomCurProperty Prop(HeirloomPropertyType type, double value)
    {
        // Builds one heirloom property with only its type and value set.
        return new HeirloomCurProperty { type = type, value = value };
    }

    // 表里的五件传家宝 (1001-1005), 各带现金, 声望, 仓库与公司收益率; chosen 为选中的那件
    static void Treasures(int chosen)
    {
        // Replaces the current heirloom list with copies of every table treasure, each given the
        // same four properties, and marks only the one whose ID equals chosen; 0 marks none.
        // curTreasure is cleared before InitUI so the UI rebuilds from the new list, and the short
        // wait lets it settle.
        GameDataController.m_curHeirloomTreasureData = GameDataController.m_HeirloomTreasureData.Values.Select(t => new HeirloomTreasureData
        {
            ID = t.ID, name = t.name, iconName = t.iconName, iconName_HighestLv = t.iconName_HighestLv, tag_chose = t.ID == chosen,
            listProperty = { Prop(HeirloomPropertyType.Cash, 50000), Prop(HeirloomPropertyType.Reputation, 10),
                Prop(HeirloomPropertyType.Room, 20), Prop(HeirloomPropertyType.CompanyEarningRate, 3) }
        }).ToList();
        GameDataController._instance.m_HeirloomCtrl.curTreasure = null;
        GameDataController._instance.m_HeirloomCtrl.InitUI();
        Run("wait 0.1");
    }

    // 收起传家宝, 清掉技能留下的标记
    static void NoTreasure()
    {
        // 先翻完还在排队的技能提示 (它们显示当前的传家宝)
        for (int i = 0; i < 20; i++) Run("call GameHintController.ShowHintText");
        // The list is emptied and Heirloom.Init re-run before the skill flags are cleared, so no
        // treasure effect carries into the next test.
        GameDataController.m_curHeirloomTreasureData.Clear();
        Heirloom.Init();
        P.tag_idleAbout = P.tag_mustpregnant = P.tag_resurgence = false;
        GameDataController._instance.m_UIController.tag_keepAge = false;
    }

    [Fact]
    public void TheChosenTreasureIsSavedAndItsPropertiesApplyAtRunStartAndEachYear()
    {
        try
        {
            // No treasure starts chosen. Clicking the third list entry must choose 1003, and the
            // save must mark that one alone.
            Treasures(0);
            OpenAtFamilyLevel(0, 16);
            Run("click Tab_Heirloom");
            Run("click HeirloomCtrl/tfContent 3");
            Assert.Equal(1003, GameDataController._instance.m_HeirloomCtrl.curTreasure.ID);
            Assert.Equal(new[] { 1003 }, Saved().heirloomState.listTreasureState.Where(t => t.tag_chose).Select(t => t.ID));
            Run("click Tab_ScienceTree");
            FileController.SetFamilyLevel();

            // The rate is zeroed before each run start, so the value afterwards holds only what
            // the start added. The run with the treasure minus the run without it must equal the
            // CompanyEarningRate of 3, to six decimal places.
            P.industryRateOfReturn = 0;
            StartRun();
            double rate = P.industryRateOfReturn;
            long money = P.money, room = P.item_MaxCount;
            int reputation = P.GetReputation();
            // Called directly, one yearly event adds exactly the Cash, Room and Reputation values
            // set in Treasures: +50000, +20 and +10.
            Heirloom.ActEveryYearEvent();
            Assert.Equal(money + 50000, P.money);
            Assert.Equal(room + 20, P.item_MaxCount);
            Assert.Equal(reputation + 10, P.GetReputation());

            NoTreasure();
            P.industryRateOfReturn = 0;
            StartRun();
            Assert.Equal(3, rate - P.industryRateOfReturn, 6);
        }
        finally { NoTreasure(); }
    }

    [Fact]
    public void EachTreasuresSkillFiresOnlyForItsOwnTreasure()
    {
        GameDataController data = GameDataController._instance;
        // Both skill rates are saved here and put back in finally. The test sets them to 100 and
        // treats that as the skills always firing.
        float keep = data.heirloom_treasureTimeRate, storm = data.heirloom_treasureRagingStormRate;
        try
        {
            data.heirloom_treasureTimeRate = data.heirloom_treasureRagingStormRate = 100;
            // With 1003 chosen, the run start sets tag_mustpregnant and tag_resurgence.
            // tag_keepAge is cleared right after the start, so only TreasureTime or RagingStorm
            // could set it, and for this treasure neither must.
            Treasures(1003);
            StartRun();
            data.m_UIController.tag_keepAge = false;
            Assert.True(P.tag_mustpregnant && P.tag_resurgence);
            Heirloom.TreasureTime();
            Heirloom.RagingStorm();
            Assert.False(data.m_UIController.tag_keepAge);

            // With 1001 chosen, mustpregnant stays off after the start, and TreasureTime does set
            // keepAge.
            Treasures(1001);
            P.tag_mustpregnant = false;
            StartRun();
            Assert.False(P.tag_mustpregnant);
            Heirloom.TreasureTime();
            Assert.True(data.m_UIController.tag_keepAge);

            // With 1002 chosen, exactly one default-shown appointment person belongs to the
            // heirloom.
            Treasures(1002);
            StartRun();
            Assert.Equal(1, data.m_AppointmentController.listDefaultIsShow.Count(p => p.tag_belongHeirloom));

            // With 1005 chosen, ten of the first shop good are bought from 1000000, and the cost
            // is read from the drop in money. Sealing all goods must empty the inventory and
            // return between 4*cost-40 and 4*cost over the balance after buying. For a cost of
            // 1000 that is 3960 to 4000.
            Treasures(1005);
            StartRun();
            P.money = 1000000;
            Run("click ShopController 1");
            Run("type input_UI 10");
            Run("call BuyController.OnEndEdit");
            Run("call BuyController.OnClickBuy");
            long cost = 1000000 - P.money;
            Heirloom.RagingStorm();
            ShowHintsUntil(GameHintController._instance.objRagingStormTab);
            Run("call HeirloomSpecialEvent.RagingStorm_SealAllGoods");
            Assert.False(GameHintController._instance.objRagingStormTab.activeSelf);
            Assert.Equal(0, P.GetItemCurrentCount());
            Assert.InRange(P.money - (1000000 - cost), 4 * cost - 40, 4 * cost);
        }
        finally
        {
            // The skill rates are put back from the values captured before the try.
            data.heirloom_treasureTimeRate = keep;
            data.heirloom_treasureRagingStormRate = storm;
            NoTreasure();
        }
    }

    // 家族等级 16 时从传家宝列表的添加格打开商店的传家宝页签, 钻石只够买第一件与第四件, 买下它们
    static void BuyTwoTreasures(HeirloomTreasureData first, HeirloomTreasureData fourth)
    {
        // NoTreasure empties the list so the two purchases become the only treasures. Diamonds
        // equal the two prices, so both purchases succeed and the balance ends at 0.
        // objAddTreasure is the path into the store's heirloom tab.
        NoTreasure();
        OpenAtFamilyLevel(0, 16);
        Run("call ScienceTreeController.TestClearDiamond");
        Run("call ScienceTreeController.TestAddDiamond " + (first.cost + fourth.cost));
        Run("click Tab_Heirloom");
        Run("click objAddTreasure");
        Run("click StoreHeirloom/tfContent 1");
        Run("click StoreHeirloom/tfContent 4");
        Run("wait 0.1");
    }

    // 回到天赋树与商店的钻石页签
    static void LeaveHeirloomStore()
    {
        // Clears treasures, family level and tab, and puts the store back on its Diamond tab for
        // later store tests.
        NoTreasure();
        Run("click Tab_ScienceTree");
        FileController.SetFamilyLevel();
        GameDataController._instance.m_StoreCtrl.m_TabCtrl_OutLine.ShowTargetTab(TabType_OutLine.Diamond);
    }

    [Fact]
    public void TheStoreSellsTreasuresForDiamondsAndTooFewAreRefused()
    {
        HeirloomTreasureData first = GameDataController.m_HeirloomTreasureData[1001], fourth = GameDataController.m_HeirloomTreasureData[1004];
        try
        {
            BuyTwoTreasures(first, fourth);
            // The heirloom store still lists four entries after two purchases.
            Assert.Equal(4, GameDataController._instance.m_StoreCtrl.m_TabCtrl_OutLine.curTab.objRelationCont.GetComponent<StoreHeirloom>().tfContent.childCount);
            Assert.Equal(0, Saved().diamond);
            // The save keeps purchase order (1001, then 1004), and every bought treasure has six
            // properties.
            Assert.Equal(new[] { 1001, 1004 }, Saved().heirloomState.listTreasureState.Select(t => t.ID));
            Assert.All(Saved().heirloomState.listTreasureState, t => Assert.Equal(6, t.listProperty.Count));
            string shown = Run("show HeirloomCtrl");
            // The heirloom list output must name the fourth treasure no later than the first.
            // InRange places its index between 0 and the first one's index.
            Assert.InRange(shown.IndexOf(fourth.name), 0, shown.IndexOf(first.name));

            // A third purchase with 0 diamonds is refused with the hint, and the saved list stays
            // at two.
            Run("click StoreHeirloom/tfContent 1");
            Assert.Equal(LanguageController.GetText("tx_code_heirloomNotEnoughDiamond"), Tree.txHint.text);
            Assert.Equal(2, Saved().heirloomState.listTreasureState.Count);
        }
        finally { LeaveHeirloomStore(); }
    }

    [Fact]
    public void ABoughtTreasureChosenIsSavedAndAppliesAtRunStartAndEachYear()
    {
        try
        {
            BuyTwoTreasures(GameDataController.m_HeirloomTreasureData[1001], GameDataController.m_HeirloomTreasureData[1004]);
            // Clicking the second list entry chooses m_curHeirloomTreasureData[0]. The save must
            // mark only its first entry as chosen, and that entry's JSON must match the live
            // treasure exactly.
            Run("click HeirloomCtrl/tfContent 2");
            HeirloomTreasureData chosen = GameDataController.m_curHeirloomTreasureData[0];
            Assert.Equal(new[] { true, false }, Saved().heirloomState.listTreasureState.Select(t => t.tag_chose));
            Assert.Equal(JsonUtility.ToJson(chosen), JsonUtility.ToJson(Saved().heirloomState.listTreasureState[0]));
            Run("click Tab_ScienceTree");

            StartRun();
            // 六条属性里总有仓库、现金或总资产中的一条
            Func<HeirloomPropertyType, double> sum = type => chosen.listProperty.Where(p => p.type == type).Sum(p => p.value);
            long room = P.item_MaxCount, money = P.money + Convert.ToInt64(P.GetTotalMoney() * sum(HeirloomPropertyType.TotalMoney) / 100);
            Heirloom.ActEveryYearEvent();
            Assert.Equal(room + (long)sum(HeirloomPropertyType.Room), P.item_MaxCount);
            Assert.Equal(money + (long)sum(HeirloomPropertyType.Cash), P.money);
        }
        finally { LeaveHeirloomStore(); }
    }

    [Fact]
    public void ARolledTreasureHasSixDifferentPropertiesInTheRangeOfTheirTier()
    {
        GameDataController data = GameDataController._instance;
        // The three roll weights are saved here. Each pass sets one weight to 1 and the others to
        // 0, which forces every property into that tier.
        int[] weights = { data.heirloom_rollCopper, data.heirloom_rollSilver, data.heirloom_rollGold };
        try
        {
            foreach (HeirloomPropertyLevel level in new[] { HeirloomPropertyLevel.Copper, HeirloomPropertyLevel.Silver, HeirloomPropertyLevel.Gold })
            {
                data.heirloom_rollCopper = level == HeirloomPropertyLevel.Copper ? 1 : 0;
                data.heirloom_rollSilver = level == HeirloomPropertyLevel.Silver ? 1 : 0;
                data.heirloom_rollGold = level == HeirloomPropertyLevel.Gold ? 1 : 0;
                // The table template must keep an empty listProperty, so the roll builds a new
                // treasure. Each of the six distinct types must carry the forced level and the
                // table row's text fields.
                HeirloomTreasureData treasure = StoreHeirloom.RollTreasure(GameDataController.m_HeirloomTreasureData[1001]);
                Assert.Equal(6, treasure.listProperty.Select(p => p.type).Distinct().Count());
                Assert.Empty(GameDataController.m_HeirloomTreasureData[1001].listProperty);
                foreach (HeirloomCurProperty p in treasure.listProperty)
                {
                    HeirloomPropertyData row = GameDataController.m_HeirloomPropertyData.First(r => r.type == p.type);
                    int[] range = { row.copperMin, row.copperMax, row.silverMin, row.silverMax, row.goldMin, row.goldMax };
                    Assert.Equal(level, p.level);
                    // The ranges array is read at (int)level*2, which assumes Copper, Silver and
                    // Gold are 0, 1 and 2. For Silver that reads range[2] and range[3], which are
                    // silverMin and silverMax.
                    Assert.InRange(p.value, range[(int)level * 2], range[(int)level * 2 + 1]);
                    Assert.Equal(row.prefix + row.suffix + row.coefficient, p.prefix + p.suffix + p.coefficient);
                }
            }
        }
        finally { data.heirloom_rollCopper = weights[0]; data.heirloom_rollSilver = weights[1]; data.heirloom_rollGold = weights[2]; }
    }

    // 一条条翻过游戏中的提示, 直到 panel 打开
    static void ShowHintsUntil(GameObject panel)
    {
        // Each call advances one queued hint. Stopping after 20 keeps the loop finite, and the
        // assert fails if the panel never opened.
        for (int i = 0; i < 20 && !panel.activeSelf; i++) Run("call GameHintController.ShowHintText");
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void IdleAboutFirstGivesAFreeCompanyThenSometimesIdlesAYear()
    {
        GameDataController data = GameDataController._instance;
        float rate = data.heirloom_treasureIdleAboutRate;
        try
        {
            // With 1004 chosen, the run start queues the idle-about panel. Taking the company
            // closes it and brings the industry count summed over all industry numbers to 100000,
            // while tag_idleAbout stays off until IdleAbout runs at rate 100.
            Treasures(1004);
            StartRun();
            ShowHintsUntil(GameHintController._instance.objIdleAboutTab);
            Run("call HeirloomSpecialEvent.IdleAbout_GetCompany");
            Assert.False(GameHintController._instance.objIdleAboutTab.activeSelf);
            Assert.Equal(100000, Enumerable.Range(0, GameDataController.IndustryDatas.Count).Sum(i => P.GetIndustryTotalCountByNo(i)));
            Assert.False(P.tag_idleAbout);

            data.heirloom_treasureIdleAboutRate = 100;
            Heirloom.IdleAbout();
            Assert.True(P.tag_idleAbout);
        }
        finally
        {
            data.heirloom_treasureIdleAboutRate = rate;
            NoTreasure();
        }
    }

    // 技能没有可给的: 传家宝伴侣都已翻出时照常开局; 产业都已持有时公司奖励什么也不给, 还可以选车
    [Fact]
    public void TreasureSkillsWithNothingLeftToGiveLetTheRunGoOn()
    {
        // Keeps the heirloom persons so finally can add back those removed. Except skips any
        // already present, so no person is added twice.
        System.Collections.Generic.List<Appointment_Person> fere = GameDataController.Appointment_FactRollPersons_Datas.Where(p => p.tag_belongHeirloom).ToList();
        try
        {
            Treasures(1002);
            // With no heirloom persons left, the 1002 skill has nothing to give. isGameStart is
            // cleared first, so reading true afterwards proves the run still started.
            GameDataController.Appointment_FactRollPersons_Datas.RemoveAll(p => p.tag_belongHeirloom);
            GameDataController.isGameStart = false;
            StartRun();
            Assert.True(GameDataController.isGameStart);

            Treasures(1004);
            StartRun();
            ShowHintsUntil(GameHintController._instance.objIdleAboutTab);
            // One of every industry is bought, so the company reward has nothing to give. That
            // call must not output "error" and must leave the panel open, and choosing the car
            // then closes it.
            foreach (Industry_Type industry in GameDataController._instance.m_IndustryController.GetIndustryTypesList())
            {
                P.BuyIndustry(industry.GetIndustryNo(), 1, industry.GetPrice(), industry.GetCurrentState(), true);
                industry.UpdateIndustryCountUI();
            }
            Assert.DoesNotContain("error", Run("call HeirloomSpecialEvent.IdleAbout_GetCompany"));
            Assert.True(GameHintController._instance.objIdleAboutTab.activeSelf);
            Run("call HeirloomSpecialEvent.IdleAbout_GetCar");
            Assert.False(GameHintController._instance.objIdleAboutTab.activeSelf);
        }
        finally
        {
            GameDataController.Appointment_FactRollPersons_Datas.AddRange(fere.Except(GameDataController.Appointment_FactRollPersons_Datas).ToList());
            NoTreasure();
        }
    }

    [Fact]
    public void EachAdPaysItsOwnRewardOnce()
    {
        StartRun();
        // Both counters count down per ad: cinema goes from 5 to 4 and pack room from 3 to 2. Each
        // ad must change only its own counter and reward.
        GameDataController.movieTime = 5;
        GameDataController.getPackRoomTime = 3;
        P.money = 1000000;
        long room = P.item_MaxCount;
        PlayerPrfsTools.PlayData.scienceTreeAdTime = 0;
        int points = PlayerPrfsTools.PlayData.sciencePoint;

        // At counter 5 the cinema reward is 10000 plus 1 percent of total money. With total money
        // of 2000000 the expected balance is 1000000 + 10000 + 20000.
        long paid = 1000000 + 10000 + Convert.ToInt64(P.GetTotalMoney() * 0.01f);
        Run("call ADManager.ShowAdOnPaymentCinema");
        Run("wait 0.5");
        Assert.Equal(paid, P.money);
        Assert.Equal(4, GameDataController.movieTime);
        Run("call ADManager.ShowADOnGetPackRoom");
        Run("wait 0.5");
        Assert.Equal(room + 20, P.item_MaxCount);
        Assert.Equal(2, GameDataController.getPackRoomTime);
        Assert.Equal(paid, P.money);
        // The talent ad adds 300 saved points and raises scienceTreeAdTime by one, without
        // touching room or money.
        Run("call ADManager.ShowAdOnScienceTree");
        Run("wait 0.5");
        Assert.Equal(points + 300, Saved().sciencePoint);
        Assert.Equal(1, Saved().scienceTreeAdTime);
        Assert.Equal(room + 20, P.item_MaxCount);

        HintForScienceTreePoint hint = GameHintController._instance.m_HintForScienceTreePoint;
        // A hint offering 120 points is shown first. The double ad then adds another 120 (300 +
        // 120 = 420), shows 240 and hides the double button.
        hint.SetMsg("120");
        Run("call ADManager.ShowAdOnDoubleScienceTree");
        Run("wait 0.5");
        Assert.Equal(points + 420, Saved().sciencePoint);
        Assert.Equal("240", hint.txPoint.text);
        Assert.False(hint.objBtnDouble.activeSelf);
        hint.gameObject.SetActive(false);

        int year = P.year_Max;
        // The retire ad adds five to year_Max and no talent points.
        Run("call ADManager.ShowRetireADAtOnce");
        Run("wait 0.5");
        Assert.Equal(year + 5, P.year_Max);
        Assert.Equal(points + 420, Saved().sciencePoint);

        // 影院的视频播放时 (标记已设) 被提前关掉: 之后背包的视频不再付影院的钱
        GameDataController._instance.tag_movieAD = true;
        // With tag_movieAD set, the video callback reports that no reward could be sent. The next
        // pack ad must then pay only room (room + 40 in total), not the cinema money, and
        // movieTime stays 4.
        Run("call LeDouManager.VideoAdCallBack AggregationVideoAdCannotSendReward YOUR_CINEMA_SCENE_ID");
        Run("call ADManager.ShowADOnGetPackRoom");
        Run("wait 0.5");
        Assert.Equal(room + 40, P.item_MaxCount);
        Assert.Equal(paid, P.money);
        Assert.Equal(4, GameDataController.movieTime);
    }

    [Fact]
    public void AdsStopAtTheirCaps()
    {
        StartRun();
        GameDataController.movieTime = 1;
        GameDataController._instance.m_ADManager.objWatchADAddMoney.SetActive(true);
        P.money = 1000000;
        // At counter 1 the cinema reward is 30000 plus 3 percent of total money, and the ad button
        // is hidden afterwards. The reward therefore depends on the remaining counter.
        long paid = 1000000 + 30000 + Convert.ToInt64(P.GetTotalMoney() * 0.03f);
        Run("call ADManager.ShowAdOnPaymentCinema");
        Run("wait 0.5");
        Assert.Equal(paid, P.money);
        Assert.False(GameDataController._instance.m_ADManager.objWatchADAddMoney.activeSelf);

        // With one pack ad left, once it is used, the reopened buy window no longer offers the ad
        // button.
        GameDataController.getPackRoomTime = 1;
        Run("call ADManager.ShowADOnGetPackRoom");
        Run("wait 0.5");
        BuyPackRoom packRoom = GameObject.FindGameObjectWithTag("pack").GetComponent<PackControl>().m_BuyPackRoom;
        packRoom.gameObject.SetActive(false);
        Run("click btnBuyPackRoom");
        Assert.False(packRoom.ad_Button.activeSelf);
        packRoom.gameObject.SetActive(false);

        // At scienceTreeAdTime 10 the talent ad gives no points and shows the maximum hint in
        // txOutsideHit.
        PlayerPrfsTools.PlayData.scienceTreeAdTime = 10;
        int points = PlayerPrfsTools.PlayData.sciencePoint;
        Run("call ADManager.ShowAdOnScienceTree");
        Run("wait 0.5");
        Assert.Equal(points, Saved().sciencePoint);
        Assert.Equal(LanguageController.GetText("tx_code_maxCinemaScienceTip"), GameDataController._instance.m_ADManager.txOutsideHit.text);
    }

    [Fact]
    public void ShareButtonsHideTheHintAndTheShareIsRecorded()
    {
        HintForScienceTreePoint hint = GameHintController._instance.m_HintForScienceTreePoint;
        hint.SetMsg("50");
        Run("call ShareController.Share_DoubleReward");
        Assert.False(hint.gameObject.activeSelf);
        hint.SetMsg("50");
        Run("call ShareController.Share_WithoutDoubleReward");
        Assert.False(hint.gameObject.activeSelf);

        // Console output is redirected to capture the event line printed by Share_Over. It is
        // restored in finally even if the command throws.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { Run("call ShareController.Share_Over"); }
        finally { Console.SetOut(console); }
        Assert.Contains("setEvent event_5", printed.ToString());
    }

    [Fact]
    public void TheTutorialStepsToItsEndAndIsSaved()
    {
        // Clears the first-run record and sets the private stepNum to 1 through reflection.
        // checkGuid makes the hint flow open guid_01 during the run.
        PlayerPrefs.SetInt("IsFirst_Record", 0);
        GuidController guid = GameObject.FindGameObjectWithTag("guidController").GetComponent<GuidController>();
        typeof(GuidController).GetField("stepNum", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(guid, 1);
        GameHintController._instance.checkGuid = true;
        StartRun();
        ShowHintsUntil(guid.guid_01);
        // Each Click_Event shows the next step, guid_02 to guid_04. The last click hides the guide
        // and saves 1 to IsFirst_Record.
        foreach (GameObject step in new[] { guid.guid_02, guid.guid_03, guid.guid_04 })
        {
            Run("call GuidController.Click_Event");
            Assert.True(step.activeSelf);
        }
        Run("call GuidController.Click_Event");
        Assert.False(guid.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFirst_Record", 0));
    }

    [Fact]
    public void TheTalentTreeGuideRunsOnce()
    {
        OpenTree(0, 1004);
        Run("call ScienceTreeController.CloseTalent");
        // Clearing tag_scienceTreeGuid before CheckScienceTreeGuid makes the next tree opening
        // show the guide. btnGuid then saves the flag and selects leaf 1004.
        PlayerPrfsTools.PlayData.tag_scienceTreeGuid = false;
        Run("call GameOverUIController.CheckScienceTreeGuid");
        Run("call GameStrartController.ShowScienceTree");
        Assert.True(Tree.objGuid.activeSelf);
        Run("click btnGuid");
        Assert.True(Saved().tag_scienceTreeGuid);
        Assert.Equal(GameDataController.ScienceTree_Datas.First(l => l.markID == 1004).name, Tree.txSkillName.text);
        Run("call ScienceTreeController.Cancel");
        Tree.objGuid.SetActive(false);
        Run("call ScienceTreeController.CloseTalent");

        // The flag is now saved, so opening the tree a second time must not show the guide.
        Run("call GameOverUIController.CheckScienceTreeGuid");
        Run("call GameStrartController.ShowScienceTree");
        Assert.False(Tree.objGuid.activeSelf);
    }

    [Fact]
    public void TheFamilyInfluenceGuideRunsOnceWhenInfluenceUnlocks()
    {
        FamilyInfluenceGuid guide = Tree.m_FamilyInfluenceGuid;
        Node(0).curLevel = 0;
        OpenAtFamilyLevel(Node(0).cost, 12);
        // OpenAtFamilyLevel set the unlock flag, so it is cleared again and the guide is forced to
        // Step1. The check then treats influence as newly unlocked and starts the guide.
        PlayerPrfsTools.PlayData.tag_unlockFamilyInfluence = false;
        guide.curStep = GuidStep.Step1;
        Tree.CheckUnlockFamilyInfluence();
        Run("wait 0.1");
        Assert.True(guide.objStep_RD.activeSelf);
        Run("click btnStep_RD");
        Assert.Equal("Tab_Influence", CurTab);
        Assert.True(guide.objStep_LU.activeSelf);
        // The second guide step buys node 0 with the exact cost given, hides the guide and saves
        // the unlock flag. A second check must then keep the guide hidden.
        Run("click btnStep_LU");
        Assert.Equal(1, Node(0).curLevel);
        Assert.False(guide.gameObject.activeSelf);
        Assert.True(Saved().tag_unlockFamilyInfluence);

        Tree.CheckUnlockFamilyInfluence();
        Run("wait 0.1");
        Assert.False(guide.gameObject.activeSelf);
        Run("click Tab_ScienceTree");
        FileController.SetFamilyLevel();
    }
}
