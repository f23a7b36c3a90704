/*
 * Exercises partner rules within a single run on the shared scene: the cost of dating and
 * marriage, the yearly effects of special partners, the idol that appears after company closings,
 * and which partners the dating roll can reach. Each test calls StartRun first. It clears the
 * roll-identity unlock and the marriage count, then starts a normal run through Game.StartRun.
 * Commands go through EngineHost.Execute via Run. Assertions read the live Player and the saved
 * data through the P and Data shortcuts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// 一局中的人和事: 伴侣与结婚, 孩子, 每日事件, 同学聚会
[Collection("Scene")]
public class PeopleTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static Player P { get { return GameDataController._instance.m_Player; } }
    static LocalSelfJsonData Data { get { return PlayerPrfsTools.PlayData; } }

    static void StartRun()
    {
        Data.tag_unlockRollIdentity = false;
        // Tests never reach game over, so each one zeroes the count itself. The first test then
        // expects it to read exactly 1 after one wedding.
        P.marriredTime = 0; // 游戏结束时清零
        Game.StartRun();
    }

    [Fact]
    public void DatingCostsMoneyUntilMarriageThenThePartnerGivesEachYearUntilDivorce()
    {
        StartRun();
        Appointment_Person brother = GameDataController.Appointment_Persons_Datas[1001];
        Assert.Null(P.fere);
        brother.objBtn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        P.money = 100000;
        // With no discount, each date costs exactly AssociateCost. The loop stops on the date that
        // sets P.fere or after five tries, so three dates at cost c leave money minus 3c.
        P.discountForAssociate = 0;
        long money = P.money;
        int dates = 0;
        for (int i = 0; i < 5 && P.fere == null; i++)
        {
            Run("call AppointmentController.Associate");
            dates++;
        }
        Assert.Same(brother, P.fere);
        Assert.Equal(money - dates * brother.AssociateCost, P.money);
        Assert.InRange(dates, 2, 4);
        Assert.Equal(1, P.marriredTime);

        // 已有伴侣: 不能再约会
        money = P.money;
        Run("click tfContent 2");
        // With a partner already set, this further Associate call must neither charge anything nor
        // replace the partner.
        Run("call AppointmentController.Associate");
        Assert.Equal(money, P.money);
        Assert.Same(brother, P.fere);

        // 每年健康+2 (别的测试留在仓库里的货值大起大落时随机掉的健康, 这里不掷)
        int illP = P.ill_P;
        // Zeroing ill_P removes the random health loss from the yearly step, and the finally block
        // restores it for later tests. Health is pinned to 50, so the year must end at 52 while
        // married and stay at 50 after the divorce.
        P.ill_P = 0;
        try
        {
            P.ChangeHealth(50 - P.GetHealth());
            Run("call UIController.OnClickNextYear");
            Assert.Equal(52, P.GetHealth());

            Run("call KnapsackShowFere.Divorce");
            Assert.Null(P.fere);
            P.ChangeHealth(50 - P.GetHealth());
            Run("call UIController.OnClickNextYear");
            Assert.Equal(50, P.GetHealth());
        }
        finally { P.ill_P = illP; }
    }

    [Fact]
    public void ADateThePlayerCannotAffordIsRefused()
    {
        StartRun();
        GameDataController.Appointment_Persons_Datas[1003].objBtn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        P.money = 100;
        Run("call AppointmentController.Associate");
        Assert.Equal(100, P.money);
        Assert.Equal(0, GameDataController.Appointment_Persons_Datas[1003].curGoodFeeling);
    }
    // 好感差一点就满: 约会一次即结婚
    static void Marry(int id)
    {
        Appointment_Person person = GameDataController.Appointment_Persons_Datas[id];
        person.objBtn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        // Marry sets good feeling to 99 and money to a large balance, so one Associate call
        // marries without the cost being refused.
        person.curGoodFeeling = 99;
        P.money = 100000000;
        Run("call AppointmentController.Associate");
        Assert.Same(person, P.fere);
    }

    static long Count(ItemName name)
    {
        // Sums the stack counts of every pack slot that holds the named item. Slots without an
        // Item_Pack are skipped, and a pack without the item gives 0.
        return P.m_Pack.tfContent.Cast<Transform>().Select(t => t.GetComponent<Item_Pack>()).Where(i => i != null && i.GetData().m_ItemName == name).Sum(i => i.count);
    }

    [Fact]
    public void SpecialPartnersGiveBitcoinAndGoldEachYearRaiseCompanyIncomeAndKeepTheAgeAt18()
    {
        StartRun();
        Marry(2005);
        long btc = Count(ItemName.BTC);
        Run("call UIController.OnClickNextYear");
        Assert.Equal(btc + 1, Count(ItemName.BTC));
        Run("call KnapsackShowFere.Divorce");
        // After the divorce, another year must add no more bitcoin, so the count stays at btc + 1.
        Run("call UIController.OnClickNextYear");
        Assert.Equal(btc + 1, Count(ItemName.BTC));

        Marry(4007);
        long gold = Count(ItemName.Goal);
        Run("call UIController.OnClickNextYear");
        Assert.Equal(gold + 10, Count(ItemName.Goal));
        Run("call KnapsackShowFere.Divorce");

        // 金融巨鳄: 产业收益率+5
        P.BuyIndustry(0, 1000, 20, IndustryState.open);
        P.GetIndustryBuyData(0).currentFreezeTime = 0;
        // The baseline income is taken before the marriage, on a freshly bought company whose
        // freeze time has been cleared.
        long income = P.GetIndustryBuyData(0).CalculateIncome();
        Marry(2008);
        IndustryBuyData company = P.GetIndustryBuyData(0);
        // The expected rate adds 5 to the company and player rates. For example, rates of 10 and 0
        // give 15, so a total of 1000 yields 150.
        float rate = company.m_Data.income + (float)P.industryRateOfReturn + 5f;
        Assert.Equal((long)(company.GetTotalIndustryMoney() * rate / 100f), company.CalculateIncome());
        Assert.True(company.CalculateIncome() > income);
        Run("call KnapsackShowFere.Divorce");

        // 文艺青年: 婚后年龄显示18, 离婚后回到真实年龄
        Marry(2006);
        Run("call UIController.OnClickNextYear");
        Assert.Equal("18", GameDataController._instance.m_UIController.yera_UI.text);
        Run("call KnapsackShowFere.Divorce");
        // The short wait lets the age text change back to the real year before it is read.
        Run("wait 0.1");
        Assert.Equal(GameDataController.year.ToString(), GameDataController._instance.m_UIController.yera_UI.text);
    }

    [Fact]
    public void TheIdolAppearsAtTheThirdCompanyClosingOfTheRunAndLeavesTheRollPool()
    {
        // 别的测试翻牌遇到的明星没有回到翻牌池 (测试之间没有游戏结束)
        Appointment_Person idol = GameDataController.Appointment_Persons_Datas[2001];
        // Puts the idol back in the roll pool if an earlier roll removed it. The closing counter
        // is then reset, so exactly three closings happen inside this test.
        if (!GameDataController.Appointment_FactRollPersons_Datas.Contains(idol))
            GameDataController.Appointment_FactRollPersons_Datas.Add(idol);
        StartRun();
        (idol as Appointment_Ps_ThreeLineIdol).IndustryBrokeNum = 0;
        Payment_Recreation_RollFere roll = GameDataController._instance.m_UIController.payment_Recreation_RollFere;
        float weight = roll.allWeight;
        List<Appointment_Person> pool = GameDataController.Appointment_FactRollPersons_Datas.ToList();
        for (int i = 1; i <= 3; i++)
        {
            Assert.False(idol.objBtn.activeSelf);
            Assert.Contains(idol, GameDataController.Appointment_FactRollPersons_Datas);
            // 股价跌穿停业线: 公司倒闭
            P.BuyIndustry(0, 1000, 20, IndustryState.open);
            // A negative F_value makes the company close at the next year step, which the count of
            // 0 confirms.
            GameDataController.IndustryDatas[0].F_value = -2;
            Run("call UIController.OnClickNextYear");
            Assert.Equal(0, P.GetIndustryTotalCountByNo(0));
        }
        Assert.True(idol.objBtn.activeSelf);
        Assert.DoesNotContain(idol, GameDataController.Appointment_FactRollPersons_Datas);
        // 这几年按条件出现的别的伴侣也带走它的权重
        Assert.Equal(weight - pool.Except(GameDataController.Appointment_FactRollPersons_Datas).Sum(p => p.rollWeight), roll.allWeight);
    }

    [Fact]
    public void TheDatingRollMeetsOnlyPartnersOutsideFamilyInfluenceAndTheIdleMode()
    {
        StartRun();
        P.money = 100000000000;
        Payment_Recreation_RollFere roll = GameDataController._instance.m_UIController.payment_Recreation_RollFere;
        // Taking the empty-card weight out of allWeight leaves only the partner weights in the
        // roll.
        roll.allWeight -= GameDataController._instance.nullFereWeight; // 不翻空牌
        List<Appointment_Person> pool = GameDataController.Appointment_FactRollPersons_Datas.ToList();
        List<Appointment_Person> locked = pool.Where(p => p.tag_BelongFamilyInfluence || p.tag_BelongOnHook).ToList();
        int open = pool.Count - locked.Count;
        Assert.True(locked.Count > 0 && open > 0);
        // One roll per reachable partner. If each roll takes one partner out of the pool, exactly
        // the locked ones remain, and none of them has been shown.
        for (int i = 0; i < open; i++)
            Run("call Payment_Recreation_RollFere.RollFere");
        Assert.Equal(locked, GameDataController.Appointment_FactRollPersons_Datas);
        Assert.All(locked, p => Assert.False(p.objBtn.activeSelf));
        // 游戏结束时翻到的伴侣回到翻牌池 (测试没有结束)
        GameDataController.Appointment_FactRollPersons_Datas.AddRange(pool.Except(locked));
    }
}
