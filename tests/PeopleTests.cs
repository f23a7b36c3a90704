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
        if (Data.name == string.Empty)
        {
            Run("type infSetName 众人");
            Run("call GameStrartController.InputFieldEnterEvent");
        }
        Data.tag_FirstTimeIn = false;
        Data.tag_unlockRollIdentity = false;
        PlayerPrefs.SetInt("IsFirst_Record", 1);
        GameDataController.isGameStart = false;
        GameDataController.isill = false;
        GameProcessData.Instance.ResetAllData();
        Run("call GameStrartController.StartNormalGame");
        for (int i = 0; i < 50 && !GameDataController.isGameStart; i++)
            Run("wait 0.1");
        Assert.True(GameDataController.isGameStart);
        Run("wait 0.3");
    }

    [Fact]
    public void DatingCostsMoneyUntilMarriageThenThePartnerGivesEachYearUntilDivorce()
    {
        StartRun();
        Appointment_Person brother = GameDataController.Appointment_Persons_Datas[1001];
        Assert.Null(P.fere);
        brother.objBtn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        P.money = 100000;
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
        Run("call AppointmentController.Associate");
        Assert.Equal(money, P.money);
        Assert.Same(brother, P.fere);

        // 每年健康+2
        P.ChangeHealth(50 - P.GetHealth());
        Run("call UIController.OnClickNextYear");
        Assert.Equal(52, P.GetHealth());

        Run("call KnapsackShowFere.Divorce");
        Assert.Null(P.fere);
        P.ChangeHealth(50 - P.GetHealth());
        Run("call UIController.OnClickNextYear");
        Assert.Equal(50, P.GetHealth());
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
}
