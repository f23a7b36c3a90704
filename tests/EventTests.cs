/*
 * Checks yearly daily events and the class reunion on the live game, through EngineHost commands
 * and direct ChoicEvent calls. NewRun starts a run, clicks through leftover hints and reunions,
 * then sets money to 1,000,000, health to 50 and reputation to 0 so that each choice's deltas can
 * be asserted exactly. ThroughHints works through the hint boxes in a fixed priority and reports
 * whether a reunion opened. ReputationReunion sets every non-reputation reunion weight to 0 while
 * its callback runs and restores them afterwards. Table rates changed in a test are restored in
 * finally blocks, because the tables are static and shared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// 每日事件与同学会
[Collection("Scene")]
public class EventTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static Player P { get { return GameDataController._instance.m_Player; } }
    static GameHintController Hint { get { return GameHintController._instance; } }
    static DailyEventController Daily { get { return Hint.dailyEventController; } }
    static ClassmatesReunionController Reunion { get { return Hint.m_ClassmatesReunionController; } }

    /// <summary>
    /// First throws if no event has that ID.
    /// </summary>
    static DailyEvent_Item Event(int ID) { return GameDataController.DailyEvent_Reputation_Content_Datas.First(e => e.ID == ID); }

    // 开一局, 钱、健康与声望定好
    static void NewRun()
    {
        Game.StartRun();
        // 上一局留下的提示 (也许还有每日事件与同学会) 先点掉
        while (ThroughHints(true))
            Reunion.gameObject.SetActive(false);
        P.money = 1000000;
        P.tag_idleAbout = false;
        P.ChangeHealth(50 - P.GetHealth());
        P.ChangeReputation(-P.GetReputation());
    }

    // 点掉提示框; answer: 每日事件选"否"并关掉结果. 同学会打开时返回 true
    static bool ThroughHints(bool answer)
    {
        // At most 30 steps, so a box that never closes cannot loop forever.
        for (int i = 0; i < 30; i++)
        {
            if (Reunion.gameObject.activeSelf) return true;
            // The first active box is clicked, checked in the order hint_UI, objGoodsMsg,
            // needWait_Obj, objBBCHint.
            GameObject box = new[] { Hint.hint_UI, Hint.objGoodsMsg, Hint.needWait_Obj, Hint.objBBCHint }.FirstOrDefault(b => b.activeSelf);
            if (box != null) Run("click " + box.name);
            else if (answer && Daily.gameObject.activeSelf) Run(Daily.objResultTable.activeSelf ? "click btnCloseResult" : "click btnNo");
            else return false;
        }
        return false;
    }

    // 同学会只比声望 (其余类型的权重暂为 0), 打开后等它跑完
    static void ReputationReunion(System.Action run)
    {
        // Weights are copied by index so that they can be written back in the same order.
        int[] weights = GameDataController.ClassmatesReunion_TypeRate_Data.Select(t => t.weight).ToArray();
        foreach (ClassmatesReunionTypeData t in GameDataController.ClassmatesReunion_TypeRate_Data)
            if (t.sort != ClassmatesReunionSort.Reputation) t.weight = 0;
        try { run(); }
        finally
        {
            for (int i = 0; i < weights.Length; i++)
                GameDataController.ClassmatesReunion_TypeRate_Data[i].weight = weights[i];
        }
    }

    [Fact]
    public void AYearlyEventOffersItsChoiceAndNoAppliesItsOwnValues()
    {
        NewRun();
        // 每年必定触发 (表中的概率暂为 100)
        int[] rates = GameDataController.DailyEvent_Reputation_TriggerRate_Datas.Select(r => r.rate).ToArray();
        GameDataController.DailyEvent_Reputation_TriggerRate_Datas.ForEach(r => r.rate = 100);
        try
        {
            Run("call UIController.OnClickNextYear");
            // Passing false leaves the daily event open for the checks below.
            ThroughHints(false);
        }
        finally
        {
            for (int i = 0; i < rates.Length; i++)
                GameDataController.DailyEvent_Reputation_TriggerRate_Datas[i].rate = rates[i];
        }
        Assert.True(Daily.gameObject.activeSelf);
        // The event is found by its shown name; choice 0 is yes and choice 1 is no.
        DailyEvent_Item item = GameDataController.DailyEvent_Reputation_Content_Datas.First(e => e.eventName == Daily.txEventName.text);
        DailyEvent_Choice no = item.listDailyEvent_Choice[1];
        Assert.Equal(item.listDailyEvent_Choice[0].txWords, Daily.txYes.text);
        Assert.Equal(no.txWords, Daily.txNo.text);

        P.money = 1000000;
        P.ChangeHealth(50 - P.GetHealth());
        GameDataController.isill = P.tag_idleAbout = false; // 住院或闲游时选择被拒 (见下面的测试)
        int reputation = P.GetReputation();
        Run("click btnNo");
        Assert.False(Daily.gameObject.activeSelf);
        // No applies its own money, health and reputation deltas on top of the values set just
        // above.
        Assert.Equal(1000000 + no.money, P.money);
        Assert.Equal(50 + no.health, P.GetHealth());
        Assert.Equal(reputation + no.reputation, P.GetReputation());
    }

    [Fact]
    public void AtThirtyTheReunionRanksThePlayerAndPaysTheRanksReward()
    {
        NewRun();
        ReputationReunion(() =>
        {
            for (int i = 0; i < 10 && !Reunion.gameObject.activeSelf; i++)
            {
                // At 29 reputation is set to 2000, so the reunion at 30 ranks the player between
                // lines D and E.
                if (GameDataController.year == 29) P.ChangeReputation(2000 - P.GetReputation());
                Run("call UIController.OnClickNextYear");
                ThroughHints(true);
            }
            Assert.Equal(30, GameDataController.year);
            Assert.True(Reunion.gameObject.activeSelf);
        });
        // 声望在线D (1000) 与线E (3000) 之间: 第6-25名
        int rank = Reunion.curRanking;
        Assert.InRange(rank, 6, 25);
        Assert.Equal(4, Reunion.GetAllDescaleTimes());
        int reputation = P.GetReputation();
        // The 40 s wait lets the ranking run finish, which shows the rank text and adds this
        // band's 5 reputation.
        Run("wait 40");
        Assert.Equal(string.Format(LanguageController.GetText("tx_code_resultNoClass"), rank), Reunion.m_ClassmatesReunionPointRun.txContentResult.text);
        Assert.Equal(reputation + 5, P.GetReputation());
        Run("click btnClose");
        Assert.False(Reunion.gameObject.activeSelf);
    }

    [Fact]
    public void YesAppliesItsValuesAndItsRolledResultNoOnlyItsOwn()
    {
        NewRun();
        DailyEvent_Item gamble = Event(1002);
        DailyEvent_Choice yes = gamble.listDailyEvent_Choice[0], no = gamble.listDailyEvent_Choice[1];
        // The roll is fixed to result 1, so yes adds both its own values and those of result 1.
        yes.TestRollResult(1);
        yes.ChoicEvent();
        DailyEvent_Result lost = yes.listDailyEvent_Result[1];
        Assert.Equal(1000000 + yes.money + lost.money, P.money);
        Assert.Equal(50 + yes.health + lost.health, P.GetHealth());
        Assert.Equal(yes.reputation + lost.reputation, P.GetReputation());

        // For this event, no leaves money unchanged and only adds its reputation.
        no.ChoicEvent();
        Assert.Equal(1000000 + yes.money + lost.money, P.money);
        Assert.Equal(yes.reputation + lost.reputation + no.reputation, P.GetReputation());
    }

    [Fact]
    public void AChoiceThePlayerCannotAffordOrMakeInHospitalIsRefused()
    {
        NewRun();
        DailyEvent_Choice rent = Event(2003).listDailyEvent_Choice[0];
        long room = P.item_MaxCount;
        // Money is one short of the cost; with rent.money = -5000 the player holds 4999.
        P.money = -rent.money - 1;
        Daily.gameObject.SetActive(true);
        rent.ChoicEvent();
        Assert.Equal(-rent.money - 1, P.money);
        Assert.Equal(room, P.item_MaxCount);
        // A refused choice closes the panel, shows the tip and leaves money and room unchanged.
        Assert.False(Daily.gameObject.activeSelf);
        Assert.Equal(LanguageController.GetText("tx_code_NotEnoughMoney_tip"), Hint.hint_Text.text);

        P.money = 1000000;
        GameDataController.isill = true;
        // isill is reset in finally so that the hospital state cannot leak into other tests.
        try { rent.ChoicEvent(); }
        finally { GameDataController.isill = false; }
        Assert.Equal(1000000, P.money);
        Assert.Equal(room, P.item_MaxCount);
        // The tip replaces the full-width comma with an ASCII comma.
        Assert.Equal(LanguageController.GetText("tx_code_illDonothing").Replace('，', ','), Hint.hint_Text.text);
    }

    // 身无分文时选要花钱的选项: 同样被拒, 没有特殊效果
    [Fact]
    public void AChoiceThatCostsMoneyIsRefusedWithNoMoney()
    {
        NewRun();
        DailyEvent_Choice rent = Event(2003).listDailyEvent_Choice[0];
        long room = P.item_MaxCount;
        P.money = 0;
        Daily.gameObject.SetActive(true);
        rent.ChoicEvent();
        Assert.Equal(0, P.money);
        Assert.Equal(room, P.item_MaxCount);
        Assert.False(Daily.gameObject.activeSelf);
        Assert.Equal(LanguageController.GetText("tx_code_NotEnoughMoney_tip"), Hint.hint_Text.text);
    }

    [Fact]
    public void ASpecialEffectGivesPackRoomOrACar()
    {
        NewRun();
        long room = P.item_MaxCount;
        Event(2003).listDailyEvent_Choice[0].ChoicEvent();
        // Event 2003's yes choice adds 10 to item_MaxCount.
        Assert.Equal(room + 10, P.item_MaxCount);

        DailyEvent_Choice prize = Event(3002).listDailyEvent_Choice[0];
        // ContainsKey guards the case where the player owns no car 1006 yet.
        int cars = P.knapsackController.dic_Car.ContainsKey(1006) ? P.knapsackController.dic_Car[1006].Count : 0;
        prize.ChoicEvent();
        Assert.Equal(cars + 1, P.knapsackController.dic_Car[1006].Count);
        Payment_Car_Data car = GameDataController.Payment_Car_Datas.First(c => c.ID == 1006);
        // Reputation starts at 0, so it equals the prize's value plus the car's reputarion.
        Assert.Equal(prize.reputation + car.reputarion, P.GetReputation());
        P.knapsackController.ResetData();
    }

    [Fact]
    public void TheReunionComesEveryTenthYearButNotAtTwenty()
    {
        NewRun();
        // Year 19 → 20 brings no reunion, while 29 → 30 does.
        GameDataController.year = 19;
        Run("call UIController.OnClickNextYear");
        Assert.False(ThroughHints(true));
        GameDataController.year = 29;
        Run("call UIController.OnClickNextYear");
        Assert.True(ThroughHints(true));
        Run("call ClassmatesReunionController.Close");
    }

    [Fact]
    public void TheFirstPlaceGetsAHundredAndARecordBelowTwentyFiveNothing()
    {
        NewRun();
        ReputationReunion(() =>
        {
            // 6000 reputation takes first place, and the reward brings it to 6100 while the
            // first-place count and record go up.
            P.ChangeReputation(6000);
            int firsts = P.reunionGetFirstCount;
            Reunion.gameObject.SetActive(true);
            Assert.Equal(1, Reunion.curRanking);
            Run("wait 40");
            Assert.Equal(6100, P.GetReputation());
            Assert.Equal(firsts + 1, P.reunionGetFirstCount);
            Assert.Contains(P.GetPlayerRecord(), r => r.StartsWith(GameDataController.year + "岁，在同学会声望比拼中获得第1名"));
            Run("click btnClose");

            // At reputation 10 the rank is below 85; no reward text remains from before, and
            // reputation stays at 10.
            P.ChangeReputation(10 - P.GetReputation());
            Reunion.gameObject.SetActive(true);
            Assert.True(Reunion.curRanking > 85);
            Assert.DoesNotContain("txMidContent", Run("show ClassmatesReunionController")); // 上一次的奖励不再显示
            Run("wait 10");
            Assert.Equal(10, P.GetReputation());
            Run("click btnClose");
        });
    }
}
