/*
 * Simulates one football club per season. UpdateChampionNum draws a randomized strength from the
 * five stats and turns it into a finishing place, and UpdateTeamValue, also run by UpdateNextYear,
 * prices the club from its stats and that place, so the place must be updated first for the price
 * to reflect the season. GetADIncome and GetTicketsIncome draw yearly income from parts of the
 * same pricing formula.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 足球俱乐部数据
/// </summary>
public class BallTeamData
{
    public int ID;//序号
    public string teamName = String.Empty;//球队名称
    public float coach_data_01;//教练 数值
    public float attack_data_02;//进攻 数值
    public float midfield_data_03;//中场 数值
    public float defense_data_04;//防守 数值
    public float environment_data_05;//主场环境数值
    public long buyMoney;//买入价格
    public long saleMoney;//出售价格
    public int teamCount;//联赛球队数量
    public float champion_K;//获得冠军总分
    public string league_Name = string.Empty;//本赛季联赛名称
    public LeagueType league_Type;//本赛季联赛级别
    public List<float> result_valuation_list = new List<float>();//本赛季出赛结果
    public int champion_Num = 20;//球队计算结果，模拟总排名

    //配表数值
    /// <summary>
    /// 全球前20的动态修正Line3数值
    /// </summary>
    public long upMoney = 500000;
    public float A_stats = 0.2f;
    public float B_stata = 1f;
    public float C_stats = 0.8f;
    public float D_stats = 0.5f;
    public float E_stats = 0f;

    public float A_money = 2.2f;
    public float N_money = 0f;
    public long P_money = 500000;
    public float Q_money = 0f;
    public float M_money = 0.2f;

    public List<int> upRateList = new List<int>();

    public BallTeamData() { }

    /// <summary>
    /// ID is not copied and stays 0, result_valuation_list and upRateList are shared with their
    /// sources rather than copied, and upMoney ends with the config value because that assignment
    /// comes last.
    /// </summary>
    public BallTeamData(BallTeamData t_BallTeamData, BallTeamConfigData t_BallTeamConfigData)
    {
        teamName = t_BallTeamData.teamName;
        coach_data_01 = t_BallTeamData.coach_data_01;
        attack_data_02 = t_BallTeamData.attack_data_02;
        midfield_data_03 = t_BallTeamData.midfield_data_03;
        defense_data_04 = t_BallTeamData.defense_data_04;
        environment_data_05 = t_BallTeamData.environment_data_05;
        buyMoney = t_BallTeamData.buyMoney;
        saleMoney = t_BallTeamData.saleMoney;
        teamCount = t_BallTeamData.teamCount;
        champion_K = t_BallTeamData.champion_K;
        league_Name = t_BallTeamData.league_Name;
        result_valuation_list = t_BallTeamData.result_valuation_list;
        champion_Num = t_BallTeamData.champion_Num;
        upMoney = t_BallTeamData.upMoney;
        league_Type = t_BallTeamData.league_Type;
        upMoney = t_BallTeamConfigData.upMoney;
        A_stats = t_BallTeamConfigData.A_stats;
        B_stata = t_BallTeamConfigData.B_stata;
        C_stats = t_BallTeamConfigData.C_stats;
        D_stats = t_BallTeamConfigData.D_stats;
        E_stats = t_BallTeamConfigData.E_stats;
        A_money = t_BallTeamConfigData.A_money;
        N_money = t_BallTeamConfigData.N_money;
        P_money = t_BallTeamConfigData.P_money;
        Q_money = t_BallTeamConfigData.Q_money;
        M_money = t_BallTeamConfigData.M_money;
        upRateList = t_BallTeamConfigData.upRateList;
    }

    /// <summary>
    /// 进入下一年，刷新数值（模拟养成）
    /// </summary>
    public void UpdateNextYear()
    {
        UpdateTeamValue();
    }
    /// <summary>
    /// 更新球队赛季冠军数量（模拟出赛）
    /// </summary>
    public void UpdateChampionNum()
    {
        // Each stat is scaled by 1 plus its factor times a roll in [-1, 1]; with default factors
        // attack can swing from 0 to double, while environment, with E_stats 0, never varies.
        float e = (coach_data_01 * (1 + A_stats * UnityEngine.Random.Range(-1f, 1f))) + (attack_data_02 * (1 + B_stata * UnityEngine.Random.Range(-1f, 1f))) + (midfield_data_03 * (1 + C_stats * UnityEngine.Random.Range(-1f, 1f))) + (defense_data_04 * (1 + D_stats * UnityEngine.Random.Range(-1f, 1f))) + (environment_data_05 * (1 + E_stats * UnityEngine.Random.Range(-1f, 1f)));
        if (e >= champion_K)
        {
            champion_Num = 1;
        }
        else
        {
            // Below champion_K the place is the missing share of the champion score times
            // teamCount, rounded up: e = 60, champion_K = 80 and teamCount = 20 give (1 - 0.75) ×
            // 20 = 5.
            champion_Num = (int)UnityEngine.Mathf.Ceil((1 - e / champion_K) * teamCount);
        }
    }
    /// <summary>
    /// 更新球队价格数值（模拟定价）
    /// </summary>
    public void UpdateTeamValue()
    {
        // Sums A_money raised to each stat minus N_money, scales by P_money, adds Q_money, then
        // adjusts by place: with defaults and all stats 0 the base is 500,000 × 5 = 2,500,000,
        // first of 20 multiplies by 1 + 0.2 × (1 - 0.1) = 1.18 for 2,950,000, and last place
        // multiplies by 0.8.
        buyMoney = Convert.ToInt64((P_money * (UnityEngine.Mathf.Pow(A_money, coach_data_01 - N_money) + UnityEngine.Mathf.Pow(A_money, attack_data_02 - N_money) + UnityEngine.Mathf.Pow(A_money, midfield_data_03 - N_money) + UnityEngine.Mathf.Pow(A_money, defense_data_04 - N_money) + UnityEngine.Mathf.Pow(A_money, environment_data_05 - N_money)) + Q_money) * (1 + M_money * (1 - (2f * champion_Num / teamCount))));
        saleMoney = buyMoney;
    }
    /// <summary>
    /// 球队每年进账（广告赞助）
    /// </summary>
    public long GetADIncome()
    {
        long incomeMoney = 0;
        // Uses only attack, midfield and defense, adds Q_money inside the P_money product, takes
        // one fifteenth and applies a 0.8 to 1.2 roll: with defaults and those stats at 0,
        // 1,500,000 / 15 = 100,000, so 80,000 to 120,000.
        incomeMoney = Convert.ToInt64(0.06666666666666667 * (P_money * (UnityEngine.Mathf.Pow(A_money, attack_data_02 - N_money) + UnityEngine.Mathf.Pow(A_money, midfield_data_03 - N_money) + UnityEngine.Mathf.Pow(A_money, defense_data_04 - N_money) + Q_money)) * UnityEngine.Random.Range(0.8f, 1.2f));
        return incomeMoney;
    }
    /// <summary>
    /// 球队每年进账（票房收入）
    /// </summary>
    public long GetTicketsIncome()
    {
        long incomeMoney = 0;
        // Takes 5% of P_money times the environment term, rolled between 0.8 and 1: with defaults
        // and environment 0 that is 25,000, so 20,000 to 25,000.
        incomeMoney = Convert.ToInt64(0.05 * (P_money * (UnityEngine.Mathf.Pow(A_money, environment_data_05 - N_money) + Q_money)) * UnityEngine.Random.Range(0.8f, 1f));
        return incomeMoney;
    }
}
