/*
 * Plays trades within one run and checks the money, counts and stats after each step: buying and
 * selling goods, pack room tiers, founding a company and trading its shares, spending, and the
 * knapsack of houses and cars. StartRun names the player so the start is not held up, begins a
 * run, then sets the money and zeroes the discounts and returns, so every expected amount is plain
 * price times count. Buy and Sell go through the same UI commands a player would use, typing a
 * count and firing the end-edit and click handlers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// 一局中的买卖: 商品进仓库, 出售, 仓库扩容, 公司, 支出与背包
[Collection("Scene")]
public class TradeTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    /// <summary>
    /// Read on every access, so it follows the player of the current run.
    /// </summary>
    static Player P { get { return GameDataController._instance.m_Player; } }

    static ShopController Shop { get { return GameObject.FindGameObjectWithTag("shop").GetComponent<ShopController>(); } }

    /// <summary>
    /// Sets a name so StartNormalGame goes straight into a run. The values below are applied after
    /// the run begins, so each test's arithmetic uses them: the discount and return bonuses are
    /// zeroed, the pack holds 100 items of at most 5 kinds, and one company is allowed.
    /// </summary>
    static void StartRun(long money)
    {
        PlayerPrfsTools.PlayData.name = "张三";
        Run("call GameStrartController.StartNormalGame");
        Run("wait 3");
        P.money = money;
        // 天赋、家族势力的加成不影响这里的账
        P.buyItemDiscount = P.industryRateOfReturn = P.discountForCar = P.discountForHouse = 0;
        P.item_MaxCount = 100;
        P.packItemType_Conut = 5;
        GameDataController._instance.allowCreateCompanyCount = 1;
    }

    // 商店换成前 kinds 种商品
    static void ShopOffers(int kinds)
    {
        // Replaces the shop's offer with the first kinds entries of itemDatas and refreshes the
        // shop. The short wait lets the UI update.
        GameDataController._instance.currentItems.Clear();
        GameDataController._instance.currentItems.AddRange(GameDataController.itemDatas.Take(kinds));
        Shop.UpdateShop();
        Run("wait 0.1");
    }

    /// <summary>
    /// item is the 1-based shop slot. OnEndEdit takes in the typed count before the buy click.
    /// </summary>
    static void Buy(int item, int count)
    {
        Run("click ShopController " + item);
        Run("type input_UI " + count);
        Run("call BuyController.OnEndEdit");
        Run("call BuyController.OnClickBuy");
    }

    /// <summary>
    /// Always sells from the first pack slot.
    /// </summary>
    static void Sell(int count)
    {
        Run("click PackControl 1");
        Run("type input_UI " + count);
        Run("call SealController.OnEndEdit");
        Run("call SealController.OnClickSealItem");
        Run("wait 0.1");
    }

    [Fact]
    public void BuyingGoodsTakesPriceTimesCount()
    {
        StartRun(100000);
        // The first shop slot's price is used, so 10 items cost 10 × price.
        long price = Shop.GetMShopItems()[0].price;
        Buy(1, 10);
        Assert.Equal(100000 - 10 * price, P.money);
        Assert.Equal(10, P.GetItemCurrentCount());
        Assert.Contains("count_UI: 10", Run("show PackControl"));
    }

    [Fact]
    public void BuyingIsRefusedForASixthKindAFullPackAndTooLittleMoney()
    {
        // Five kinds fill the kind limit, so a sixth kind is refused with the pack-full hint. Then
        // a pack capped at its current 5 items is refused, and then money one short of the price.
        StartRun(10000000);
        ShopOffers(6);
        for (int i = 1; i <= 5; i++) Buy(i, 1);
        long money = P.money;
        Buy(6, 1);
        Assert.Equal(money, P.money);
        Assert.Equal(5, P.GetItemCurrentCount());
        Assert.Contains(LanguageController.GetText("tx_code_packTypeFull_tip"), Run("show GameHintController"));

        P.item_MaxCount = 5;
        Buy(1, 1);
        Assert.Equal(money, P.money);
        Assert.Equal(5, P.GetItemCurrentCount());

        P.item_MaxCount = 100;
        P.money = Shop.GetMShopItems()[0].price - 1;
        Buy(1, 1);
        Assert.Equal(Shop.GetMShopItems()[0].price - 1, P.money);
        Assert.Equal(5, P.GetItemCurrentCount());
    }

    [Fact]
    public void SellingPaysShopPriceAndOnlyTheFirstProfitableSaleAddsReputation()
    {
        StartRun(100000);
        Buy(1, 10);
        int reputation = P.GetReputation();
        int health = P.GetHealth();

        // After the price change, selling 2 pays twice the current price, lowers health by 1 and,
        // being no profit, adds no reputation.
        Shop.ChangeAllShopItemPrice(0.5);
        long money = P.money;
        Sell(2);
        Assert.Equal(money + 2 * Shop.GetMShopItems()[0].price, P.money);
        Assert.Equal(reputation, P.GetReputation());
        Assert.Equal(health - 1, P.GetHealth());

        // The first profitable sale adds sealShopItemAddReputation once. The later sale of the
        // last 5 adds nothing more and empties the pack: 10 - 2 - 3 - 5 = 0.
        Shop.ChangeAllShopItemPrice(4);
        money = P.money;
        Sell(3);
        Assert.Equal(money + 3 * Shop.GetMShopItems()[0].price, P.money);
        Assert.Equal(reputation + GameDataController._instance.sealShopItemAddReputation, P.GetReputation());

        Sell(5);
        Assert.Equal(reputation + GameDataController._instance.sealShopItemAddReputation, P.GetReputation());
        Assert.Equal(0, P.GetItemCurrentCount());
        Assert.DoesNotContain("count_UI", Run("show PackControl"));
    }

    [Fact]
    public void PackRoomGrowsByTierAndThePricePerSlotDoubles()
    {
        StartRun(10000000);
        // Each tier of 100 slots costs twice the previous one: 1,000,000, 2,000,000 and 4,000,000,
        // that is 10,000, 20,000 and 40,000 a slot. Room goes from 100 to 400.
        foreach (long cost in new long[] { 1000000, 2000000, 4000000 })
        {
            long money = P.money, room = P.item_MaxCount;
            Run("click btnBuyPackRoom");
            Run("type m_Input_UI 100");
            Run("call BuyPackRoom.OnEndEdit");
            Run("call BuyPackRoom.OnClickBuy");
            Assert.Equal(room + 100, P.item_MaxCount);
            Assert.Equal(money - cost, P.money);
        }
        Assert.Contains("packCount_UI: 0/400", Run("show PackControl"));

        // 70,000 is short of the next tier's price for 10 slots, so room and money stay the same.
        P.money = 70000;
        Run("click btnBuyPackRoom");
        Run("type m_Input_UI 10");
        Run("call BuyPackRoom.OnEndEdit");
        Run("call BuyPackRoom.OnClickBuy");
        Assert.Equal(400, P.item_MaxCount);
        Assert.Equal(70000, P.money);
    }

    // 滑块拉上去再拉回起点: 数量与花费回到 0, 购买不买任何格子
    [Fact]
    public void TheSliderDraggedBackToItsStartBuysNoRoom()
    {
        StartRun(10000000);
        Run("click btnBuyPackRoom");
        // Moving the slider up and back to 0 must leave the count field at "0", so the buy click
        // adds nothing.
        Run("type slider_UI 5");
        Run("type slider_UI 0");
        Assert.Equal("0", GameObject.FindGameObjectWithTag("pack").GetComponent<PackControl>().m_BuyPackRoom.m_Input_UI.text);
        Run("call BuyPackRoom.OnClickBuy");
        Assert.Equal(100, P.item_MaxCount);
        Assert.Equal(10000000, P.money);
    }

    [Fact]
    public void AClosedSellPanelOpensForTheNextGoodAndATypedRoomIsClampedNotPaidOut()
    {
        StartRun(10000000);
        // The guide flag is saved and put back afterwards, because during the guide the sell panel
        // locks its close button.
        int guide = PlayerPrefs.GetInt("IsFirst_Record", 0);
        PlayerPrefs.SetInt("IsFirst_Record", 1); // 新手引导时出售面板锁着关闭按钮
        ShopOffers(2);
        Buy(1, 5);
        Buy(2, 5);
        SealController seal = P.m_Pack.m_SealController;
        Run("click PackControl 1");
        Run("click close_Btn");
        Run("click PackControl 2");
        // The price is found by the name the sell panel shows, so the test does not depend on
        // which good the second slot holds.
        long price = Shop.GetMShopItems().First(i => i.GetData().name == seal.item_name.text).price, money = P.money;
        Run("type input_UI 3");
        Run("call SealController.OnClickSealItem");
        PlayerPrefs.SetInt("IsFirst_Record", guide);
        Assert.Equal(money + 3 * price, P.money);

        // 负数与超出本档的数量在结束编辑时被纠正: 不买, 买满本档的 100 格
        money = P.money;
        // -5 buys nothing and 1000 buys the full 100 of the first tier, so the result is 200 slots
        // for 1,000,000.
        foreach (int typed in new[] { -5, 1000 })
        {
            Run("click btnBuyPackRoom");
            Run("type m_Input_UI " + typed);
            Run("call BuyPackRoom.OnClickBuy");
        }
        Assert.Equal(200, P.item_MaxCount);
        Assert.Equal(money - 1000000, P.money);
    }

    [Fact]
    public void AHouseIsInTheKnapsackAtOnceAndTheNextRunStartsWithNone()
    {
        StartRun(100000000);
        Payment_DwellingHouse_Data house = GameDataController.Payment_DwellingHouse_Datas.First(h => h.tag_show);
        Run("click Payment_DwellingHouse 1");
        Run("call Payment_DwellingHouse.Pay");
        Run("click btnKnapsack");
        Assert.Contains("txName: " + house.name, Run("show KnapsackShow_DwellingHouse"));
        Run("click btnCloseKnapsack");

        int points = PlayerPrfsTools.PlayData.sciencePoint;
        Run("call UIController.AheadRetired");
        Run("wait 10");
        // Puts back the science points earned by ending the run and saves them, so other tests
        // count from the points they had before.
        PlayerPrfsTools.PlayData.sciencePoint = points; // 结束时得的天赋点拿回 (别的测试从原有的点数算起)
        PlayerPrfsTools.Instance.SaveUserData(PlayerPrfsTools.PlayData);
        Run("click Ok_Button");
        StartRun(100000000);
        Run("click btnKnapsack");
        Run("wait 0.1");
        // The new run's knapsack lists no house.
        Assert.DoesNotContain("txName", Run("show KnapsackShow_DwellingHouse"));
        Run("click btnCloseKnapsack");
    }

    [Fact]
    public void CompanyIsFoundedThenSharesAreBoughtAndSold()
    {
        StartRun(10000000);
        IndustryData game = GameDataController.IndustryDatas[0];
        int created = PlayerPrfsTools.PlayData.createIndustryTimes;
        Run("click IndustryController/tfContent 1");
        Run("call BuyIndustryController.OnClickBuyIndustry");
        // Founding buys createCount shares at currentPrice, costs health down to 90, counts one
        // more founding and starts the freeze time.
        Assert.Equal(10000000 - (long)(game.createCount * game.currentPrice), P.money);
        Assert.Equal(game.createCount, P.GetIndustryTotalCountByNo(0));
        Assert.Equal(90, P.GetHealth());
        Assert.Equal(created + 1, PlayerPrfsTools.PlayData.createIndustryTimes);
        Assert.Equal(game.freezeTime, P.GetIndustryCurrentFreezeTime(0));

        long money = P.money;
        Run("click IndustryController/tfContent 1");
        // The share field counts in hundreds: typing 5 buys 500 shares and typing 100 sells
        // 10,000, and a later purchase is not counted as a founding.
        Run("type input_UI 5");
        Run("call BuyIndustryController.OnEndEdit");
        Run("call BuyIndustryController.OnClickBuyIndustry");
        Assert.Equal(money - (long)(500 * game.currentPrice), P.money);
        Assert.Equal(89, P.GetHealth());
        Assert.Equal(created + 1, PlayerPrfsTools.PlayData.createIndustryTimes);

        money = P.money;
        Run("click IndustryController/tfContent 2");
        Run("type input_UI 100");
        Run("call SaleIndustryController.OnEndEdit");
        Run("call SaleIndustryController.OnClickSaleIndustry");
        Assert.Equal(money + (long)(10000 * game.currentPrice), P.money);
        Assert.Equal(game.createCount + 500 - 10000, P.GetIndustryTotalCountByNo(0));
    }

    [Fact]
    public void OnlyOneCompanyAtATimeAndIncomeComesAfterTheFreezeYears()
    {
        StartRun(10000000);
        Run("click IndustryController/tfContent 1");
        Run("call BuyIndustryController.OnClickBuyIndustry");
        long money = P.money;
        // A second company is refused with the one-company hint while the first is still held.
        Run("click IndustryController/tfContent 3");
        Run("call BuyIndustryController.OnClickBuyIndustry");
        Assert.Equal(money, P.money);
        Assert.Equal(0, P.GetIndustryTotalCountByNo(1));
        Assert.Contains(LanguageController.GetText("tx_code_oneIndustry"), Run("show GameHintController"));

        IndustryBuyData company = P.GetIndustryBuyData(0);
        // Still frozen, so no income is paid. One update lowers the freeze time by one year.
        P.UpdateAllIndustryIncom();
        Assert.Equal(money, P.money);
        company.UpdateIndustryData();
        Assert.Equal(company.m_Data.freezeTime - 1, company.currentFreezeTime);
        company.currentFreezeTime = 0;
        company.m_Data.currentPrice = company.m_Data.basePrice;
        P.UpdateAllIndustryIncom();
        // Once thawed at base price, income is createCount × basePrice × income / 100, computed
        // and then cast to long. For example, 10,000 shares at 10 with income 5 pay 5,000.
        Assert.Equal(money + (long)(company.m_Data.createCount * company.m_Data.basePrice * company.m_Data.income / 100), P.money);
    }

    [Fact]
    public void SpendingTakesItsMoneyAndChangesHealthAndReputation()
    {
        StartRun(100000000);
        // Health is lowered first so the recreation's health gain can show in full.
        P.ChangeHealth(-50);
        int health = P.GetHealth(), reputation = P.GetReputation();
        long money = P.money;
        Payment_Recreation_Data fun = GameDataController.Payment_Recreation_Datas[4];
        Run("click Payment_Recreation 5");
        Run("call Payment_Recreation.Pay");
        Assert.Equal(money - fun.money, P.money);
        Assert.Equal(health + fun.health, P.GetHealth());
        Assert.Equal(reputation + fun.reputarion, P.GetReputation());

        money = P.money;
        reputation = P.GetReputation();
        Payment_Donation_Data gift = GameDataController.Payment_Donation_Datas[0];
        Run("click Payment_Donation 1");
        Run("call Payment_Donation.Pay");
        Assert.Equal(money - gift.money, P.money);
        Assert.Equal(reputation + gift.reputarion, P.GetReputation());

        money = P.money;
        Run("call Payment_Treatment.Pay Treatment 0");
        Run("call Payment_Treatment.Pay");
        // Treatment costs treatmentMoney and brings health back to 100.
        Assert.Equal(money - GameDataController._instance.m_UIController.payment_Treatment.treatmentMoney, P.money);
        Assert.Equal(100, P.GetHealth());

        // With only 100 left, the same recreation is refused and no money moves.
        P.money = 100;
        Run("click Payment_Recreation 5");
        Run("call Payment_Recreation.Pay");
        Assert.Equal(100, P.money);
    }

    // 房产页签软重置后再打开: 已有的房子照样列出
    [Fact]
    public void AHouseIsStillListedWhenItsTabIsShownAgainAfterAReset()
    {
        StartRun(100000000);
        // The knapsack is reset before the purchase, and later only the first show is soft-reset,
        // so the house must come back when its tab is shown again.
        P.knapsackController.ResetData();
        Payment_DwellingHouse_Data house = GameDataController.Payment_DwellingHouse_Datas.First(h => h.tag_show);
        Run("click Payment_DwellingHouse 1");
        Run("call Payment_DwellingHouse.Pay");
        Run("click btnKnapsack");
        Run("click btnCloseKnapsack");
        P.knapsackController.listKnapsackShow[0].ResetData();
        Run("click btnKnapsack");
        Run("wait 0.1");
        Assert.Contains("txName: " + house.name, Run("show KnapsackShow_DwellingHouse"));
        Run("click btnCloseKnapsack");
    }

    [Fact]
    public void HouseAndCarLandInTheKnapsackSellBackForHalfAndThreeHousesBringTheLandlord()
    {
        StartRun(100000000);
        P.knapsackController.ResetData();
        Payment_Car_Data car = GameDataController.Payment_Car_Datas.First(c => c.tag_show);
        long money = P.money;
        int reputation = P.GetReputation();
        Run("click Payment_Car 1");
        Run("call Payment_Car.Pay");
        Assert.Equal(money - car.money, P.money);
        Assert.Equal(reputation + car.reputarion, P.GetReputation());
        Run("click btnKnapsack");
        Run("click Tab_Car");
        Assert.Contains("txName: " + car.name, Run("show KnapsackShow_Car"));
        money = P.money;
        Run("click KnapsackShow_Car 1");
        Run("call KnapsackController.SaleSure");
        // Selling the car returns half its price and takes back half its reputation in int
        // division. For reputarion 5 the player keeps 5 - 2 = 3.
        Assert.Equal(money + car.money / 2, P.money);
        Assert.Equal(reputation + car.reputarion - car.reputarion / 2, P.GetReputation());

        // 每多买一套房, 声望按系数递减
        Payment_DwellingHouse_Data house = GameDataController.Payment_DwellingHouse_Datas.First(h => h.tag_show);
        PaymentController payments = GameDataController._instance.m_PaymentController;
        money = P.money;
        reputation = P.GetReputation();
        Run("click Payment_DwellingHouse 1");
        Run("call Payment_DwellingHouse.Pay");
        Run("click Payment_DwellingHouse 1");
        Run("call Payment_DwellingHouse.Pay");
        Assert.Equal(money - 2 * house.money, P.money);
        // The second house adds its reputation times houseReputationMul, rounded. For reputarion
        // 10 and a multiplier of 0.8, the two houses add 10 + 8.
        Assert.Equal(reputation + house.reputarion + (int)System.Math.Round(house.reputarion * payments.houseReputationMul), P.GetReputation());
        Run("click Tab_DwellingHouse");
        Assert.Contains("txNum: x2", Run("show KnapsackShow_DwellingHouse"));
        money = P.money;
        Run("click KnapsackShow_DwellingHouse 1");
        Run("call KnapsackController.SaleSure");
        Assert.Equal(money + house.money / 2, P.money);
        Assert.Contains("txNum: x1", Run("show KnapsackShow_DwellingHouse"));
        Run("click btnCloseKnapsack");

        // 有了三套房, 包租婆出现
        Appointment_Person landlord = GameDataController.Appointment_Persons_Datas[2003];
        Run("click Payment_DwellingHouse 1");
        Run("call Payment_DwellingHouse.Pay");
        Assert.False(landlord.objBtn.activeSelf);
        Run("click Payment_DwellingHouse 1");
        Run("call Payment_DwellingHouse.Pay");
        Assert.True(landlord.objBtn.activeSelf);
        Assert.DoesNotContain(landlord, GameDataController.Appointment_FactRollPersons_Datas);
    }

    [Fact]
    public void GamblingAndTheDatingRollCostMoreEachRoundAndAreRefusedWithoutMoney()
    {
        StartRun(10000000);
        GameDataController data = GameDataController._instance;
        int bets = PlayerPrfsTools.PlayData.obsessedGambling;
        // The first bet costs gamblingN and the second gamblingN × gamblingP. A win or a loss
        // moves exactly that amount either way, and each bet is counted in the save.
        foreach (long cost in new[] { data.gamblingN, (long)(data.gamblingN * data.gamblingP) })
        {
            long money = P.money;
            Run("call Payment_Recreation_Gambling.Gambling");
            Assert.Contains(P.money - money, new[] { -cost, cost });
        }
        Assert.Equal(bets + 2, PlayerPrfsTools.PlayData.obsessedGambling);

        // 空牌权重拿掉时必定翻到伴侣, 翻到的伴侣出现并移出翻牌池
        Payment_Recreation_RollFere roll = data.m_UIController.payment_Recreation_RollFere;
        // Without the empty card's weight, a roll always draws a partner. The partner is the one
        // person missing from the pool afterwards.
        roll.allWeight -= data.nullFereWeight;
        System.Collections.Generic.List<Appointment_Person> pool = GameDataController.Appointment_FactRollPersons_Datas.ToList();
        long before = P.money;
        Run("call Payment_Recreation_RollFere.RollFere");
        Appointment_Person met = pool.Except(GameDataController.Appointment_FactRollPersons_Datas).Single();
        Assert.True(met.objBtn.activeSelf);
        Assert.Equal(before - data.appointN, P.money);
        before = P.money;
        Run("call Payment_Recreation_RollFere.RollFere");
        // Each further roll costs appointN times appointP.
        Assert.Equal(before - (long)(data.appointN * data.appointP), P.money);

        // With only 100, both gambling and the roll are refused and no money moves.
        P.money = 100;
        Run("call Payment_Recreation_Gambling.Gambling");
        Run("call Payment_Recreation_RollFere.RollFere");
        Assert.Equal(100, P.money);
    }
}
