// 宿主 (代替 Unity 的场景): 建场景中的对象, 设置场景才有的值, 载入场景
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every object the game expects in its scene in code, and wires the references, listeners
/// and animation events between them.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Works in two phases. Objects are created and linked immediately. The callback given to
    /// EngineHost.LoadScene then does the rest, reading fields such as reunion.rtBg and
    /// menu.objHint that the first phase never assigns.
    /// </summary>
    public static void Make()
    {
        // 游戏服务器在本机
        if (Environment.GetEnvironmentVariable("GAME_SERVER_HOST") == null)
            Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");

        // Each Add creates its own GameObject named after the component type, so every controller
        // lives on a separate object.
        Add<GameDataController>();
        Add<GameSoundController>();
        Add<ButtonController>();
        // The language is set as soon as the component exists, before loading starts.
        Add<FileController>().languageType = LanguageType.ChineseSimplified;
        Add<GameLoadingController>();
        // 开始菜单在载入完成前缩为 0; 它的面板由按钮打开
        GameStrartController menu = Add<GameStrartController>();
        // Scaling to zero instead of deactivating keeps the menu object active while it is
        // invisible.
        menu.transform.localScale = Vector3.zero;
        // The StartScreen parent exists so the game-over Ok button can switch it off and on again.
        menu.transform.SetParent(new GameObject("StartScreen").transform); // 开始画面: 介绍播完后 StartGame 隐藏它
        // Hide creates each panel inactive; the menu only holds the GameObject to show later.
        menu.objSummary = Hide<SelfSummaryController>().gameObject;
        menu.objAchievement = Hide<AchievementShow>().gameObject;
        // Closes adds a listener that deactivates the panel. The close button is a child of the
        // achievement panel, so it hides along with it.
        Closes(menu.objAchievement, Child(menu.objAchievement, "btnCloseAchievement").AddComponent<Button>());
        // Kept in a local because its heirloom tab, hints and lock are wired later, some of them
        // in the callback.
        ScienceTreeController tree = Hide<ScienceTreeController>();
        menu.objScienceTree = tree.gameObject;
        menu.objSetting = Hide<GameSettingManager>().gameObject;
        StoreCtrl store = Hide<StoreCtrl>();
        menu.objStore = store.gameObject;
        // 天赋树的页签: 天赋树, 选择商品 (页签按钮调用 ShowCurTab)
        ScienceTreeTabBtnController treeTabs = Add<ScienceTreeTabBtnController>();
        treeTabs.btns.Add(Add<Tab_ScienceTree>());
        GoodsSelect goods = Hide<GoodsSelect>();
        treeTabs.btns.Add(Add<Tab_GoodsSelect>());
        // btns[1] is the Tab_GoodsSelect just added, so the goods panel opens with that tab.
        treeTabs.btns[1].objRelationCont = goods.gameObject;
        // 家族势力与传家宝的页签: 离开天赋树页签时检查解锁
        Tab_ScienceTree treeTab = (Tab_ScienceTree)treeTabs.btns[0];
        treeTabs.btns.Add(treeTab.InfluenceTab = Add<Tab_Influence>());
        treeTab.InfluenceTab.objRelationCont = Hide<FamilyInfluenceController>().gameObject;
        // One chained assignment stores the same heirloom tab in the tab list, on the tree tab and
        // on the tree controller.
        treeTabs.btns.Add(treeTab.HeirloomTab = tree.m_ScienceTreeTabButtonBase_heirloom = Add<Tab_Heirloom>());
        treeTab.HeirloomTab.objRelationCont = Hide<HeirloomCtrl>().gameObject;
        // The foreach variable is fresh per iteration, so each button shows its own tab. The
        // influence tab's listener is replaced later in the callback.
        foreach (ScienceTreeTabButtonBase tab in treeTabs.btns) tab.GetComponent<Button>().onClick.AddListener(() => treeTabs.ShowCurTab(tab));
        // 商店的页签: 钻石, 天赋点
        TabCtrl_OutLine_Store storeTabs = Add<TabCtrl_OutLine_Store>();
        // Explicit names keep the two TabBase_OutLine objects from sharing the type name.
        storeTabs.btns.Add(Add<TabBase_OutLine>("Untagged", "Tab_Diamond"));
        storeTabs.btns.Add(Add<TabBase_OutLine>("Untagged", "Tab_Talent"));
        storeTabs.btns[0].objRelationCont = Hide<StoreDiamond>().gameObject;
        // Only the diamond and heirloom tabs get a type. The talent tab keeps the default enum
        // value.
        storeTabs.btns[0].type = TabType_OutLine.Diamond;
        storeTabs.btns[1].objRelationCont = Hide<StoreTalent>().gameObject;
        // 商店的传家宝页签 (家族等级 16 级起): 出售传家宝
        storeTabs.btns.Add(Add<TabBase_OutLine_StoreHeirloom>("Untagged", "Tab_StoreHeirloom"));
        storeTabs.btns[2].type = TabType_OutLine.HeirloomTreasure;
        storeTabs.btns[2].objRelationCont = Hide<StoreHeirloom>().gameObject;
        // Created hidden with no reference kept.
        Hide<StoreDiamondExchangeTalent>();
        // 排行榜的页签: 本地榜, 世界榜
        ScienceTreeTabBtnController topTabs = Add<ScienceTreeTabBtnController>();
        topTabs.btns.Add(Add<Tab_LocalTop>());
        topTabs.btns.Add(Add<Tab_WorldTop>());
        // Unlike the tree tabs, these tabs get m_TabBtnAndContentController set, and no
        // objRelationCont.
        foreach (ScienceTreeTabButtonBase tab in topTabs.btns) { tab.m_TabBtnAndContentController = topTabs; tab.GetComponent<Button>().onClick.AddListener(() => topTabs.ShowCurTab(tab)); }
        Hide<StoreCardRoll>();
        // Kept for the hint panels and boxes wired in the callback.
        GameHintController hint = Add<GameHintController>();
        MainHintController mainHint = Add<MainHintController>();
        Add<ADManager>();
        ShareController share = Add<ShareController>(); // 分享按钮调用它
        Add<LeDouManager>();
        // Together with the default server host above, this points networking at the local
        // machine.
        Add<NetManager>().useLocalServer = true;
        Add<LocationByIP>();
        Hide<AnnouncementManager>(); // 公告由 ShowAnnouncement 打开
        Add<MTool>();
        // 买入面板: 玩家与商店都拿着它; 商店与仓库的物品格子是预制体
        GameObject buy = Hide<BuyController>().gameObject;
        // The single string argument is the tag, not the name. TopController.Init finds the Player
        // through this tag.
        Add<Player>("Player").buy_UI = buy;
        UIController ui = Add<UIController>("UIController");
        // 游戏结束面板: UIController 以 GameObject 拿着它, 结束时才显示
        GameOverUIController gameOver = Hide<GameOverUIController>();
        ui.gameOver_UI = gameOver.gameObject;
        // 全网血脉的结算面板在结束时才显示
        QualifyingSettlementController settlement = Hide<QualifyingSettlementController>();
        // Created active and read back through ui in the callback.
        ui.dailyEventController = Add<DailyEventController>();
        AppointmentController appointment = Add<AppointmentController>();
        // Renamed after creation; the callback later moves it under ui.ui_obj.
        appointment.name = "Appointment";
        // "shop" is the tag; the object is still named ShopController. The same holds for the
        // pack, industry and guide objects below.
        ShopController shop = Add<ShopController>("shop");
        shop.buy_UI = buy;
        // Eleven empty objects named item_Shop0 to item_Shop10, with no components.
        shop.item_Shop = Prefabs("item_Shop", 11);
        Add<PackControl>("pack").item_Pack = Prefabs("item_Pack", 11);
        Add<IndustryController>("IndustryPanel");
        Add<GuidController>("guidController");

        // 场景中隐藏的面板, 按钮打开时才 OnEnable
        SealController seal = Hide<SealController>();
        BuyPackRoom packRoom = Hide<BuyPackRoom>();
        BuyIndustryController buyIndustry = Hide<BuyIndustryController>();
        SaleIndustryController saleIndustry = Hide<SaleIndustryController>();
        ChallengeController challenge = Hide<ChallengeController>();
        // 拍电影的确认框与提示由按钮弹出; 筹备面板是预制体, 场景中没有
        BBC_FilmingDeal filmDeal = Hide<BBC_FilmingDeal>();
        Hide<BBC_FilmingTip>();
        Hide<BBC_FilmingOperating>();
        // 科研项目面板由按钮打开与关闭
        Payment_EasterEgg easterEgg = Hide<Payment_EasterEgg>();
        // The button pair only toggles the research panel's active state.
        Add<Button>("Untagged", "btnResearch").onClick.AddListener(() => easterEgg.gameObject.SetActive(true));
        Add<Button>("Untagged", "btnCloseResearch").onClick.AddListener(() => easterEgg.gameObject.SetActive(false));
        // 挂机的计算器在面板之外, 面板隐藏时也在运行
        OnHookController onHook = Hide<OnHookController>();
        // A root object with no parent, outside the OnHook panel's hierarchy.
        onHook.tfItemCalculator = new GameObject("OnHookCalculator").transform;
        // 产业的预制体不在场景中
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        OnHookItem itemPre = Add<OnHookItem>();
        // Parented under the inactive container and used as the item template for OnHook.
        itemPre.transform.SetParent(prefabs.transform);
        onHook.objItemPre = itemPre.gameObject;
        // 影片按钮的预制体: 删除按钮在拍摄中的背景上, 完成后随它隐藏
        BBC_Filming filmPre = Add<BBC_Filming>("Untagged", "filmBtnPf");
        filmPre.transform.SetParent(prefabs.transform);
        Add<BBC_FilmingController>().filmBtnPf = filmPre.gameObject;
        // Kept because the callback creates a Toggle under its tfToggle for each FilmingType name.
        ToggleController genres = Add<ToggleController>(); // 电影类型的选项在它的 tfToggle 下
        // 球队卡片与球队详情面板的预制体: 详情面板第1到5行各是一项数值与它的加号, 第6行是身价, 模式切换是另一个对象
        BBC_BallTeamController teams = Add<BBC_BallTeamController>();
        // The team card template, named team_obj and moved under the template container.
        BBC_BallTeam card = Add<BBC_BallTeam>("Untagged", "team_obj");
        card.transform.SetParent(prefabs.transform);
        teams.team_obj = card.gameObject;
        // Child creates an empty object under the given parent. introduce_obj therefore sits with
        // the templates.
        teams.introduce_obj = Child(prefabs, "introduce_obj");
        // Each row gets a text child and a plus child named after it. For example, "coach" gets
        // coach_Text and add_coach. The returned objects are not kept; only the names and nesting
        // matter.
        foreach (string row in new[] { "title", "coach", "attack", "midfield", "defense", "environment", "value" })
        {
            GameObject r = Child(teams.introduce_obj, row);
            Child(r, row + "_Text");
            Child(r, "add_" + row);
        }
        // 仓库的扩容按钮打开扩容面板; 车房的商品格子是预制体, 支出的按钮列表在各自的滚动框里
        Add<Button>("Untagged", "btnBuyPackRoom").onClick.AddListener(() => packRoom.gameObject.SetActive(true));
        // The car and the house each get their own item template, both named objItemPre.
        Payment_Car car = Add<Payment_Car>();
        car.objItemPre = Child(prefabs, "objItemPre");
        Payment_DwellingHouse house = Add<Payment_DwellingHouse>();
        house.objItemPre = Child(prefabs, "objItemPre");
        // Each of the three payment panels gets a child named Scroll View.
        foreach (MonoBehaviour pay in new MonoBehaviour[] { Add<Payment_Recreation>(), car, house })
            Child(pay.gameObject, "Scroll View");
        // 背包的房产、座驾页签, 各显示一种车房
        KnapsackController knapsack = Hide<KnapsackController>();
        // The show list is replaced with a fresh list. listObj is not, so it must already exist on
        // the component.
        knapsack.listKnapsackShow = new System.Collections.Generic.List<KnapsackShow>();
        // Runs for the house first, then the car. The house tab becomes theFirstBtn and its view
        // stays visible, while the car view starts hidden.
        foreach (Knapsack_Payment kp in new[] { Knapsack_Payment.DwellingHouse, Knapsack_Payment.Car })
        {
            // Names follow the enum names, e.g. KnapsackShow_DwellingHouse and Tab_DwellingHouse.
            KnapsackShow show = Add<KnapsackShow>("Untagged", "KnapsackShow_" + kp);
            show.kp = kp;
            KnapsackItemBtn tab = Add<KnapsackItemBtn>("Untagged", "Tab_" + kp);
            tab.objContent = show.gameObject;
            tab.GetComponent<Button>().onClick.AddListener(tab.ItemButtonEvent);
            knapsack.listKnapsackShow.Add(show);
            knapsack.listObj.Add(show.gameObject);
            // Both the view and its tab move under the knapsack panel, so they hide with it.
            Into(knapsack.gameObject, show, tab);
            if (knapsack.theFirstBtn == null) knapsack.theFirstBtn = tab;
            else show.gameObject.SetActive(false);
        }
        // 背包由按钮打开与关闭, 每次打开时重新列出车房
        Add<Button>("Untagged", "btnKnapsack").onClick.AddListener(() => knapsack.gameObject.SetActive(true));
        // The close button is created as a child of the knapsack, so it hides with the panel it
        // closes.
        Closes(knapsack.gameObject, Child(knapsack.gameObject, "btnCloseKnapsack").AddComponent<Button>());
        // OnHook panels created hidden with no reference kept.
        Hide<OnHookMap>();
        Hide<OnHookSoloAddition>();
        Hide<OnHookManagerSelect>();
        Hide<OnHookEntrustIn>();
        Hide<OnHookTargetTimeIncome>();
        Hide<OnHookMulTime>();
        Hide<OnHookOfflineIncome>();
        QualifyingController qualifying = Add<QualifyingController>(); // 全网血脉: 结算与对手面板的动画带着事件
        ClassmatesReunionPointRun reunion = Add<ClassmatesReunionPointRun>();
        ClassmatesReunionController reunionPanel = Hide<ClassmatesReunionController>();
        // The point runner sits under the reunion panel, so it hides with that panel.
        reunion.transform.SetParent(reunionPanel.transform);

        // Everything inside runs when EngineHost.LoadScene invokes this callback, after the first
        // phase has created all objects.
        EngineHost.LoadScene(() =>
        {
            // 同学会的背景与小红点的大小 (竖屏)
            reunion.rtBg.sizeDelta = new Vector2(720, 1280);
            reunion.rtRunPoint.sizeDelta = new Vector2(10, 10);
            // 背景里是小红点与圈心, 圈 (带触发器) 在圈心上, 圈边上的一点量出半径; 圈与小红点各有碰撞器, 两者共用圈的碰撞器、圈的大小与关闭按钮
            ClassmatesReunionTriggerEvent circle = reunion.m_ClassmatesReunionTriggerEvent;
            // The background goes under the panel. The runner and circle centre go under the
            // background, and the circle and radius point under the centre.
            reunion.rtBg.SetParent(reunionPanel.transform);
            Into(reunion.rtBg.gameObject, reunion, reunion.tfCircleCenterPoint);
            Into(reunion.tfCircleCenterPoint.gameObject, circle, reunion.radiusPos);
            // The edge point is placed half of initRadius along x from the centre, e.g. an
            // initRadius of 200 puts it at x 100.
            reunion.radiusPos.localPosition = new Vector3(reunion.initRadius / 2, 0, 0);
            circle.objGoal = reunion.tfCircleCenterPoint.gameObject;
            circle.objRunPoint = reunion.gameObject;
            circle.rtBg = reunion.rtBg;
            circle.tfTarget = reunion.rfCircle;
            circle.txContourLine = reunion.txContourLine;
            circle.btnClose = reunion.btnClose;
            reunion.btnClose.onClick.AddListener(reunionPanel.Close);
            Into(reunion.objTxMidContent, reunion.txMidContent);
            // The old cc objects are destroyed before the new collider is assigned, so neither
            // field keeps a collider that is about to go.
            UnityEngine.Object.Destroy(reunion.cc.gameObject);
            UnityEngine.Object.Destroy(circle.cc.gameObject);
            reunion.cc = circle.cc = circle.gameObject.AddComponent<CircleCollider2D>();
            // The running point gets its own plain Collider2D in addition to the shared circle
            // collider.
            reunion.gameObject.AddComponent<Collider2D>();
            // 每日事件: 事件名与是、否两个按钮在选择框里, 结果与它的关闭按钮在结果框里
            DailyEventController dailyEvent = ui.dailyEventController;
            // Three buttons are created in one statement and given to the daily event handlers
            // below.
            Button yes = Add<Button>("Untagged", "btnYes"), no = Add<Button>("Untagged", "btnNo"), closeResult = Add<Button>("Untagged", "btnCloseResult");
            yes.onClick.AddListener(dailyEvent.OnClickYes);
            no.onClick.AddListener(dailyEvent.OnClickNo);
            closeResult.onClick.AddListener(dailyEvent.CloseResult);
            // The event texts and both buttons go under the choose table, so they hide along with
            // it.
            Into(dailyEvent.objChooseTable, dailyEvent.txEventName, dailyEvent.txYes, dailyEvent.txNo, yes, no);
            Into(dailyEvent.objResultTable, dailyEvent.txResult, closeResult);
            // The appointment object moves under the game UI root.
            appointment.transform.SetParent(ui.ui_obj.transform);
            // 提示框的文字在框上, 框关闭时随它隐藏; 点框关闭它 (天赋树与主提示先显示下一条提示), 挑战的提示由框上的 btnHint 关闭
            Into(menu.objHint, menu.txHint);
            // Only the menu and challenge hints get a plain close listener. The tree and main
            // hints instead call their own next-hint methods.
            Into(tree.objHint, tree.txHint);
            Into(challenge.objHint, challenge.txHint, challenge.btnHint);
            Into(mainHint.objHint, mainHint.txHint);
            Closes(menu.objHint, menu.objHint.GetComponent<Button>());
            Closes(challenge.objHint, challenge.btnHint);
            tree.objHint.GetComponent<Button>().onClick.AddListener(tree.ShowHit);
            mainHint.objHint.GetComponent<Button>().onClick.AddListener(mainHint.ShowHintText);
            // 提前退休的确认框在游戏界面上, 由按钮打开: 确定按 AheadRetired 结束本局, 取消关上它
            GameObject aheadRetired = Child(ui.ui_obj, "objAheadRetired");
            // The confirm box is a child of the game UI, holding the menu's ahead-retired text.
            Into(aheadRetired, menu.txAheadRetired);
            Child(ui.ui_obj, "btnAheadRetired").AddComponent<Button>().onClick.AddListener(() => aheadRetired.SetActive(true));
            Button retireOk = Child(aheadRetired, "btnOkAheadRetired").AddComponent<Button>();
            // Both cancel and ok hide the box. Ok's close listener is added before AheadRetired,
            // so the box is hidden first and then the round ends.
            Closes(aheadRetired, Child(aheadRetired, "btnCancelAheadRetired").AddComponent<Button>(), retireOk);
            retireOk.onClick.AddListener(ui.AheadRetired);
            // Deactivated only after its buttons are wired.
            aheadRetired.SetActive(false);
            // These panels must already be set on the components, since a null entry would fail
            // here.
            foreach (GameObject panel in new[] { menu.objSetName, menu.objSetNameFinish, menu.objRewriteName, menu.objRewriteNameFinish, menu.objConfirmUseScienceTree, menu.objHint, menu.objMenuTop, mainHint.objHint })
                panel.SetActive(false);
            // The tree's cost table, hint, ad tab and guide start hidden, as do the goods
            // selection and the store's loading and buy-diamond hint.
            foreach (GameObject panel in new[] { tree.objCostTable, tree.objHint, tree.objAdTab, tree.objGuid, goods.objSelect, store.objLoading, store.m_StoreDiamond.objHintForBuyDiamond })
                panel.SetActive(false);
            // 传家宝列表的添加格打开商店的传家宝页签
            treeTab.HeirloomTab.objRelationCont.GetComponent<HeirloomCtrl>().objAddTreasure.AddComponent<Button>().onClick.AddListener(store.ShowStoreHeirloom);
            // 家族势力引导的第一步指着家族势力页签
            tree.m_FamilyInfluenceGuid.btn_familyInfluence = treeTab.InfluenceTab.GetComponent<Button>();
            // The guide starts hidden, after its first step has been pointed at the influence tab
            // button.
            tree.m_FamilyInfluenceGuid.gameObject.SetActive(false);
            // 家族势力未解锁时锁盖在它的页签上: 点击落在锁上 (提示解锁条件), 到不了页签
            Button influenceTab = treeTab.InfluenceTab.GetComponent<Button>();
            // Drops the ShowCurTab listener added in the first phase, so the lock check below is
            // the tab's only handler.
            influenceTab.onClick.RemoveAllListeners();
            // The lock's visibility is read at click time, so unlocking takes effect without
            // rewiring.
            influenceTab.onClick.AddListener(() => { if (!tree.objFamilyiInfluenceLock.activeSelf) treeTabs.ShowCurTab(treeTab.InfluenceTab); else tree.ShowFamilyInfluence(); });
            // The two step texts move under their step boxes.
            tree.m_FamilyInfluenceGuid.txStep_RD.transform.SetParent(tree.m_FamilyInfluenceGuid.objStep_RD.transform);
            tree.m_FamilyInfluenceGuid.txStep_LU.transform.SetParent(tree.m_FamilyInfluenceGuid.objStep_LU.transform);
            // 传家宝技能的面板: 提示队列打开它们, 传家宝的技能关上它们
            ui.m_HeirloomSpecialEvent.objIdleAboutTab = hint.objIdleAboutTab;
            ui.m_HeirloomSpecialEvent.objRagingStormTab = hint.objRagingStormTab;
            // The two skill tabs and the treasure hint start hidden.
            foreach (GameObject panel in new[] { hint.objIdleAboutTab, hint.objRagingStormTab, hint.m_HintForTreasure.gameObject })
                panel.SetActive(false);
            // 支出的确认框、钱不够的提示与车房的出售框由按钮打开, 框里的文字随框显示
            Into(ui.payment_Recreation.ObjBG, ui.payment_Recreation.txItem, ui.payment_Recreation.cost_UI, ui.payment_Recreation.txProperty);
            // Each confirm box holds its texts and cost, so they show and hide with it.
            Into(car.ObjBG, car.txItem, car.cost_UI, car.txProperty);
            Into(house.ObjBG, house.txItem, house.cost_UI, house.txProperty);
            Into(ui.payment_Donation.ObjBG, ui.payment_Donation.txItem, ui.payment_Donation.cost_UI, ui.payment_Donation.txProperty);
            Into(ui.payment_Treatment.ObjBG, ui.payment_Treatment.cost_UI);
            Into(knapsack.objKnapsackSale, knapsack.txItenName, knapsack.txItemCost);
            Into(filmDeal.invest, filmDeal.cancelInvestBtn, filmDeal.tx_invest, filmDeal.InVestSlider);
            Into(filmPre.filmingbg, filmPre.DestroyBtn);
            // All payment boxes, masks, not-enough notices and the sale box start hidden.
            foreach (GameObject panel in new[] { ui.payment_Recreation.ObjBG, ui.payment_Recreation.objBg_Mask, ui.payment_Recreation.objNotEnough,
                car.ObjBG, car.objBg_Mask, car.objNotEnough, house.ObjBG, house.objBg_Mask, house.objNotEnough,
                ui.payment_Donation.ObjBG, ui.payment_Donation.objBg_Mask, ui.payment_Donation.objNotEnough, ui.payment_Treatment.ObjBG, ui.payment_Treatment.objBg_Mask, ui.payment_Treatment.objNotEnough, knapsack.objKnapsackSale })
                panel.SetActive(false);
            // 买卖面板: 输入框结束编辑与滑条改变时核对数量; 关闭按钮关上面板 (出售面板的背景也是), 扩容面板还有广告次数时, 看广告加格子的按钮代替取消
            BuyController buyPanel = buy.GetComponent<BuyController>();
            // Inputs drops the string and float arguments, so each panel's handler reads the field
            // and slider itself.
            Inputs(seal.input_UI, seal.slider_UI, seal.OnEndEdit, seal.sliderValueChangeEvent);
            Inputs(buyPanel.input_UI, buyPanel.slider_UI, buyPanel.OnEndEdit, buyPanel.sliderValueChangeEvent);
            Inputs(packRoom.m_Input_UI, packRoom.slider_UI, packRoom.OnEndEdit, packRoom.sliderValueChangeEvent);
            Inputs(buyIndustry.input_UI, buyIndustry.m_slider_UI, buyIndustry.OnEndEdit, buyIndustry.sliderValueChangeEvent);
            Inputs(saleIndustry.input_UI, saleIndustry.m_slider_UI, saleIndustry.OnEndEdit, saleIndustry.sliderValueChangeEvent);
            Closes(seal.gameObject, seal.close_Btn, seal.bg_closeBtn);
            // Both buttons hide the expansion panel. The ad button also shows an ad, after the
            // panel is hidden.
            Closes(packRoom.gameObject, packRoom.cancel_Button.GetComponent<Button>(), packRoom.ad_Button.GetComponent<Button>());
            packRoom.ad_Button.GetComponent<Button>().onClick.AddListener(() => ADManager._instance.ShowADOnGetPackRoom());
            Closes(buy, Child(buy, "btnCloseBuy").AddComponent<Button>());
            Closes(buyIndustry.gameObject, Child(buyIndustry.gameObject, "btnCloseBuyIndustry").AddComponent<Button>());
            Closes(saleIndustry.gameObject, Child(saleIndustry.gameObject, "btnCloseSaleIndustry").AddComponent<Button>());
            // 挑战: 挑战按钮由动画事件 (Challenge_AnimationEvent.ShowChallengeButton) 显示, 点它打开挑战面板; 结果显示时播放的动画结束 (ChallengeAniEvent.ShowCloseBtn) 后才能关闭结果
            Clip(ui.ChallengeAnimation, "Challenge_Button", false, "ShowChallengeButton");
            // The event script goes on the same object as the Animator built by Clip, since a
            // clip's events call scripts on that object.
            Challenge_AnimationEvent challengeAni = ui.ChallengeAnimation.AddComponent<Challenge_AnimationEvent>();
            challengeAni.objTopButton = ui.objTopButton;
            challengeAni.objChallengeButton = ui.objChallengeButton;
            // The challenge button gets a fresh Button component that opens the challenge panel.
            ui.objChallengeButton.AddComponent<Button>().onClick.AddListener(() => challenge.gameObject.SetActive(true));
            challenge.btnOpenChallenge.onClick.AddListener(challenge.ShowOpenMsg);
            challenge.btnClose.onClick.AddListener(challenge.Close);
            challenge.m_ChallengeResult.objBtnClose.AddComponent<Button>().onClick.AddListener(challenge.m_ChallengeResult.Close);
            GameObject resultAni = Child(challenge.m_ChallengeResult.gameObject, "objResultAni");
            // The result animation object gets its event script with a reference back to the
            // result panel.
            resultAni.AddComponent<ChallengeAniEvent>().m_ChallengeResult = challenge.m_ChallengeResult;
            Clip(resultAni, "ChallengeResult", true, "ShowCloseBtn");
            // The animation object, the challenge button, the challenge hint, the all-win panel
            // and the result panel all start hidden.
            foreach (GameObject panel in new[] { ui.ChallengeAnimation, ui.objChallengeButton, challenge.objHint, challenge.objAllWin, challenge.m_ChallengeResult.gameObject })
                panel.SetActive(false);
            // 产业的解锁价格在锁上, 挂机引导的文字在引导框上
            itemPre.txUnlock.transform.SetParent(itemPre.objlock.transform);
            // The guide text moves under its step box.
            onHook.m_OnHookGuid.txStep.transform.SetParent(onHook.m_OnHookGuid.objStep.transform);
            // 挂机界面的效率按钮打开挂机效率面板, 单项加成按钮打开与关闭单项加成商店
            onHook.btn_mulTime.onClick.AddListener(() => onHook.m_OnHookMulTime.gameObject.SetActive(true));
            // Captured in a local so each click flips its active state.
            GameObject solo = onHook.m_OnHookSoloAddition.gameObject;
            Child(onHook.gameObject, "btnSoloAddition").AddComponent<Button>().onClick.AddListener(() => solo.SetActive(!solo.activeSelf));
            // 委托动画对象带着动画结束时的事件; 它在委托面板之外 (委托时面板隐藏, 它显示), 显示时播放
            onHook.m_OnHookEntrustIn.objEntrustAni.AddComponent<OnHookAniEvent>().objEntrustAni = onHook.m_OnHookEntrustIn.objEntrustAni;
            // Moved under the OnHook root, so it stays visible when the entrust panel hides.
            onHook.m_OnHookEntrustIn.objEntrustAni.transform.SetParent(onHook.transform);
            onHook.m_OnHookEntrustIn.objEntrustAni.SetActive(false);
            // With onShow true, EntrustAni becomes the default state and AfterEntrust is its
            // event.
            Clip(onHook.m_OnHookEntrustIn.objEntrustAni, "EntrustAni", true, "AfterEntrust");
            // 开始菜单的 cover 动画 (启动动画的三个方法); 全网血脉结算的段位动画中途换新段位, 播完标记结束; 对手面板关闭的动画播完隐藏它
            menu.ani = Clip(menu.gameObject, "cover", false, "HideCover", "test", "HideImage");
            // The event script sits on the same object as the level message's Animator.
            qualifying.m_QualifyingSettlementController.m_QualifyingSettlementLevelMsg.ani.gameObject.AddComponent<QualifyingAniOver>();
            // The three state names match those SetMsg plays in QualifyingSettlementLevelMsg, so
            // each of them fires the same two events in order.
            foreach (string lvClip in new[] { "QualifyingSettlement_BigLvUp", "QualifyingSettlement_SmallLvUp", "QualifyingSettlement_LvDown" })
                Clip(qualifying.m_QualifyingSettlementController.m_QualifyingSettlementLevelMsg.ani.gameObject, lvClip, false, "SetLvIcon", "PlayAniOver");
            qualifying.m_QualifyingMsgController.ani.gameObject.AddComponent<QualifyingAniOver>();
            // The close state of the opponent panel fires HideGameMsg.
            Clip(qualifying.m_QualifyingMsgController.ani.gameObject, "QualifyingMsg_Close", false, "HideGameMsg");
            // 游戏结束的确定按钮: 重置本局, 关闭结束面板, 回到开始画面 (菜单重新 OnEnable)
            gameOver.Ok_Button.GetComponent<Button>().onClick.AddListener(() => { gameOver.ResetData(); gameOver.gameObject.SetActive(false); menu.transform.parent.gameObject.SetActive(false); menu.transform.parent.gameObject.SetActive(true); });
            // 全网血脉的结算: 确定关闭结算、显示结束面板; 看广告或分享使天赋点翻倍, 两个分享都记下分享; 结束面板的返回像确定一样重置本局, 再回到选择战区
            settlement.objBtnOk.AddComponent<Button>().onClick.AddListener(() => { settlement.gameObject.SetActive(false); gameOver.gameObject.SetActive(true); });
            settlement.objBtnDoubleAd.AddComponent<Button>().onClick.AddListener(() => ADManager._instance.ShowAdOnDoubleScienceTree_Qualifying());
            // Shares first, then grants the doubled reward.
            settlement.objBtnDoubleShare.AddComponent<Button>().onClick.AddListener(() => { share.Share_Over(); settlement.ShareOrAdReward(); });
            settlement.objBtnNormalShare.AddComponent<Button>().onClick.AddListener(share.Share_Over);
            // Invoking the Ok button's event runs its reset, hide and menu re-enable steps, then
            // opens the zone selection. Both exits therefore share one reset path.
            gameOver.objBackToQualifying.AddComponent<Button>().onClick.AddListener(() => { gameOver.Ok_Button.GetComponent<Button>().onClick.Invoke(); GameDataController._instance.m_QualifyingController.ShowSelectTab(); });
            // 球队卡片: 名次与它的说明在自己的框里, 冠军文字在冠军徽章上; 电影类型的选项按类型命名
            Into(Child(card.gameObject, "num_Obj"), card.numTip_Text, card.num_Text);
            // The champion text moves under the champion badge.
            Into(card.champion_Obj, card.champion_Text);
            // Creates one Toggle per FilmingType in enum order, named after it. ToggleController
            // reads them by child index, so the two orders line up.
            foreach (FilmingType genre in Enum.GetValues(typeof(FilmingType)))
                Child(genres.tfToggle.gameObject, genre.ToString()).AddComponent<Toggle>();
            // 游戏中的提示框: 文字在框上, 框隐藏到有提示时; 点框关闭它并显示下一条提示
            hint.hint_Text.transform.SetParent(hint.hint_UI.transform);
            // Each hint text moves under its box, so it hides with it.
            hint.txGoodsMsg.transform.SetParent(hint.objGoodsMsg.transform);
            hint.needWait_Text.transform.SetParent(hint.needWait_Obj.transform);
            hint.BBCHintMsg.transform.SetParent(hint.objBBCHint.transform);
            foreach (GameObject box in new[] { hint.hint_UI, hint.objGoodsMsg, hint.needWait_Obj, hint.objBBCHint })
            {
                GameObject b = box;
                b.SetActive(false);
                // Each listener hides its own box and then asks the hint controller for the next
                // hint.
                b.GetComponent<Button>().onClick.AddListener(() => { b.SetActive(false); hint.ShowHintText(); });
            }
            // 子女的面板由提示队列打开; 出生时的面板上是孩子的名字, 点它关闭并显示子女标签页
            hint.m_ChildRedPocket.m_ChildController.txChildName.transform.SetParent(hint.objSetChildName.transform);
            // The child's name text sits on the naming panel. All child-related panels start
            // hidden.
            foreach (GameObject panel in new[] { hint.studyOrWork.gameObject, hint.m_ChildRedPocket.gameObject, hint.m_HintForChildSchoolOrWork.gameObject, hint.objSetChildName, hint.objChildGuid })
                panel.SetActive(false);
            // Order: hide the naming panel, switch to the child tab, then show the next hint.
            hint.objSetChildName.GetComponent<Button>().onClick.AddListener(() => { hint.objSetChildName.SetActive(false); hint.SetShowChildTab(); hint.ShowHintText(); });
            // 亲密的结果在伴侣面板的提示框里, 点框关闭它
            KnapsackShowFere fere = hint.m_ChildRedPocket.m_ChildController.m_Player.m_KnapsackShowFere;
            // The partner panel is reached through the child controller's player.
            fere.txHint.transform.SetParent(fere.objHint.transform);
            fere.objHint.SetActive(false);
            // A click only hides the hint, with no follow-up hint.
            fere.objHint.GetComponent<Button>().onClick.AddListener(() => fere.objHint.SetActive(false));
        });
    }

    /// <summary>
    /// Creates count empty objects with an index suffix. For example, ("item_Pack", 11) gives
    /// item_Pack0 to item_Pack10.
    /// </summary>
    static GameObject[] Prefabs(string name, int count)
    {
        GameObject[] prefabs = new GameObject[count];
        for (int i = 0; i < count; i++)
            prefabs[i] = new GameObject(name + i);
        return prefabs;
    }

    // 动画状态的片段带着的事件 (依次调用动画对象上脚本的方法); onShow: 对象显示时播放的默认状态
    static Animator Clip(GameObject go, string state, bool onShow, params string[] events)
    {
        // An existing Animator is reused, so several calls on one object add states to one
        // animator. Repeating a state replaces its events, and the last call with onShow true sets
        // the default.
        Animator ani = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        ani.events[state] = events;
        if (onShow) ani.defaultState = state;
        return ani;
    }

    /// <summary>
    /// Returns the new child so callers can add components or nest further under it.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // 按钮关上面板
    static void Closes(GameObject panel, params Button[] buttons)
    {
        // Each button only deactivates the captured panel; other listeners on it are kept.
        foreach (Button button in buttons)
            button.onClick.AddListener(() => panel.SetActive(false));
    }

    // 输入框的结束编辑与滑条的改变由面板处理
    static void Inputs(InputField input, Slider slider, UnityEngine.Events.UnityAction endEdit, UnityEngine.Events.UnityAction changed)
    {
        // Adapts the typed UI callbacks to parameterless panel handlers.
        input.onEndEdit.AddListener(text => endEdit());
        slider.onValueChanged.AddListener(value => changed());
    }

    static void Into(GameObject panel, params Component[] parts)
    {
        // Reparents each part so it shows and hides with the panel.
        foreach (Component part in parts)
            part.transform.SetParent(panel.transform);
    }

    static T Hide<T>() where T : MonoBehaviour
    {
        // The component is added while the object is active and deactivated right after.
        T t = Add<T>();
        t.gameObject.SetActive(false);
        return t;
    }

    /// <summary>
    /// The first argument is the tag and the second the name. A single string argument therefore
    /// sets only the tag.
    /// </summary>
    static T Add<T>(string tag = "Untagged", string name = null) where T : MonoBehaviour
    {
        // Without a name, the object takes the component type's name, e.g. ShopController.
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.tag = tag;
        return go.AddComponent<T>();
    }
}
