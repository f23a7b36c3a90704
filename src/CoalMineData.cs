/*
 * Models one mine through its years. The config constructor copies tuning values and builds a
 * cumulative weight table from the global risk event list; Init randomizes risk, real reserves,
 * value and distinct coal and petroleum names. Income, RiskEvent and UpdateEstimatedData read the
 * exploit level chosen by ChangeState; until it runs, current_ExploitState is an empty
 * ExploitState with zero output and risk. A risk event bans the mine for a countdown that NextYear
 * runs down, or closes it for good, and exhausted reserves end output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 矿井开采状态
/// </summary>
public enum CoalMineExploitStats
{
    /// <summary>
    /// Each value selects the m_ExploitState entry at the same index, 0 to 4, in ChangeState.
    /// </summary>
    state_01,
    state_02,
    state_03,
    state_04,
    state_05
}

/// <summary>
/// 矿井状态
/// </summary>
public enum CoalMineStats
{
    normal,//正常
    over,//消耗殆尽
    banned,//正在禁采
    close,//永久关闭
}

public class CoalMineData
{
    public int id;//唯一ID
    public string name = string.Empty;//煤矿名字
    public string petroleumName = string.Empty;//石油名字
    /// <summary>
    /// After Init this holds the randomized starting reserves and is not changed again here; it is
    /// the base for yearly output while reserves_real is drawn down.
    /// </summary>
    public long reserves;//矿藏量 （copy）
    public float Vix;//风险概率
    public int A_risk;//#风险概率修正值
    public int B_risk;//#风险概率修正值
    public int P_money;//#价格系数
    public float K_1;//#价格波动概率 上限
    public float K_2;//#价格波动概率 下限
    public int N_1 = -15;//#价格波动数值 最小
    public int N_2 = 15;//#价格波动数值 最大

    public int coalRisk_K_min;//coal全局风险浮动值 最小
    public int coalRisk_K_max;//coal全局风险浮动值 最大

    public float cost_K = 0.1f;//#成本系数修正值

    public long reserves_real;//真实矿藏量
    public long incomeYear;//年收入 实时
    public int costYear;//耗尽年 实时
    public int risk;//采矿风险率 1000分之
    public long coalMine_value;//矿山价值（单价）

    public List<ExploitState> m_ExploitState = new List<ExploitState>();
    public CoalMineExploitStats m_CoalMineExploitStats;
    public CoalMineStats m_state = CoalMineStats.normal;
    public ExploitState current_ExploitState = new ExploitState();
    public CoalMine_Event m_CoalMine_Event;

    /// <summary>
    /// Running totals of each event's event_K, in the order of
    /// GameDataController.m_CoalMine_Event_list, used by SwitchRiskEvent to map a roll to an event.
    /// </summary>
    private List<int> riskEvent_Rate_List = new List<int>();

    string[] name_01 = new string[] { };
    string[] name_02 = new string[] { };
    string[] name_petroleum_01 = new string[] { };
    string[] name_petroleum_02 = new string[] { };

    public CoalMineData()
    {
        name_01 = LanguagePackage.name_01;
        name_02 = LanguagePackage.name_02;
        name_petroleum_01 = LanguagePackage.name_petroleum_01;
        name_petroleum_02 = LanguagePackage.name_petroleum_02;
    }

    public CoalMineData(CoalMineData t_CoalMineData, CoalMineConfigData t_CoalMineConfigData)
    {
        name_01 = LanguagePackage.name_01;
        name_02 = LanguagePackage.name_02;
        name_petroleum_01 = LanguagePackage.name_petroleum_01;
        name_petroleum_02 = LanguagePackage.name_petroleum_02;

        m_ExploitState.Clear();

        id = t_CoalMineData.id;
        name = t_CoalMineData.name;
        petroleumName = t_CoalMineData.petroleumName;
        reserves = t_CoalMineData.reserves;
        Vix = t_CoalMineData.Vix;
        A_risk = t_CoalMineConfigData.A_risk;
        B_risk = t_CoalMineConfigData.B_risk;
        P_money = t_CoalMineConfigData.P_money;
        K_1 = t_CoalMineConfigData.K_1;
        K_2 = t_CoalMineConfigData.K_2;
        N_1 = t_CoalMineConfigData.N_1;
        N_2 = t_CoalMineConfigData.N_2;
        cost_K = t_CoalMineConfigData.cost_K;
        // The config's list itself is assigned, so all mines built from one config share the same
        // ExploitState objects.
        m_ExploitState = t_CoalMineConfigData.m_ExploitState;
        coalRisk_K_min = t_CoalMineConfigData.cocalRisk_K_min;
        coalRisk_K_max = t_CoalMineConfigData.cocalRisk_K_max;

        //math
        riskEvent_Rate_List.Clear();
        int current_rate = 0;
        // Weights 50, 30 and 20 give the table 50, 80, 100.
        for (int i = 0; i < GameDataController.m_CoalMine_Event_list.Count; i++)
        {
            current_rate += GameDataController.m_CoalMine_Event_list[i].event_K;
            riskEvent_Rate_List.Add(current_rate);
        }
    }

    /// <summary>
    /// 初始化此次数值
    /// </summary>
    public void Init()
    {
        // risk is A_risk plus B_risk times a roll in [0, Vix], truncated: A_risk 5, B_risk 10, Vix
        // 0.5 and a roll of 0.3 give 5 + 3 = 8. Reserves are then scaled by 0.5 to 1.5 and both
        // reserve fields set to the result, so a second Init rescales again.
        risk = A_risk + (int)(B_risk * Random.Range(0f, Vix));
        reserves_real = System.Convert.ToInt64(reserves * Random.Range(0.5f, 1.5f));
        reserves = reserves_real;
        // Value is remaining reserves times P_money times cost_K: 10,000 × 100 × 0.1 = 100,000.
        coalMine_value = System.Convert.ToInt64(reserves_real * P_money * cost_K);

        // A name is drawn only when none was copied in; draws repeat until the combination is
        // absent from the static nameList, which then records it so generated names stay distinct.
        while (name == string.Empty)
        {
            string nameStr = string.Empty;
            int name_id_01 = Random.Range(0, name_01.Length);
            int name_id_02 = Random.Range(0, name_02.Length);
            string text_Coal = LanguageController.GetText("tx_code_Coal");
            nameStr = name_01[name_id_01] + name_02[name_id_02] + text_Coal;
            if (!nameList.Contains(nameStr))
            {
                name = nameStr;
                nameList.Add(nameStr);
            }
        }
        while (petroleumName == string.Empty)
        {
            string petroleumNameStr = string.Empty;
            int name_id_01 = Random.Range(0, name_petroleum_01.Length);
            int name_id_02 = Random.Range(0, name_petroleum_02.Length);
            string text_Petroleum = LanguageController.GetText("tx_code_petroleum");
            petroleumNameStr = name_petroleum_01[name_id_01] + name_petroleum_02[name_id_02] + text_Petroleum;
            if (!petroleumNameList.Contains(petroleumNameStr))
            {
                petroleumName = petroleumNameStr;
                petroleumNameList.Add(petroleumNameStr);
            }
        }
    }

    /// <summary>
    /// 进入下一年
    /// </summary>
    public void NextYear(int new_coalPrice)
    {
        // A closed mine is skipped entirely, keeping the zero value set when it closed.
        if (m_state == CoalMineStats.close)
        {
            //永久关闭矿山
            return;
        }
        if (m_state == CoalMineStats.banned)
        {
            //已经禁采
            if (m_CoalMine_Event != null)
            {
                // SwitchRiskEvent adds one to the duration, so an event lasting 2 becomes 3 and
                // the ban lifts on the third call here, when the count reaches 0.
                m_CoalMine_Event.year--;
                if (m_CoalMine_Event.year <= 0)
                {
                    m_CoalMine_Event = null;
                    m_state = CoalMineStats.normal;
                }
            }
            else
            {
                m_state = CoalMineStats.normal;
            }

            // A banned mine is still revalued at the new price from its remaining reserves.
            coalMine_value = System.Convert.ToInt64(reserves_real * new_coalPrice * cost_K);
        }
        else if (m_state == CoalMineStats.normal)
        {
            //正常状态
            coalMine_value = System.Convert.ToInt64(reserves_real * new_coalPrice * cost_K);
        }
        else if (m_state == CoalMineStats.over)
        {
            //矿藏用尽(停止开采)
            coalMine_value = 0;
        }
    }

    /// <summary>
    /// 计算产出 并通知总收支接口 年度收尾时调用
    /// </summary>
    /// <param name="price"></param>
    /// <returns></returns>
    public long Income(int price)
    {
        if (m_state == CoalMineStats.normal)
        {
            //正常状态
            long output = System.Convert.ToInt32(this.current_ExploitState.output_K * reserves * Random.Range(0.9f, 1.1f));
            long income = 0;
            // With 2,500 remaining, 1,500 are left and income is output × price; once remaining
            // reserves no longer exceed output, only the rest is sold, reserves_real drops to 0
            // and the mine becomes over.
            long lastreserves = reserves_real - output;
            if (lastreserves > 0)
            {
                /*不够消耗当年数量*/
                income = output * price;
                reserves_real = lastreserves;
            }
            else
            {
                /*够消耗当年数量*/
                income = reserves_real * price;
                reserves_real = 0;
                m_state = CoalMineStats.over;
            }

            // The petroleum multiplier applies only at state_05 with the player's
            // coal-to-petroleum flag set.
            if (m_CoalMineExploitStats == CoalMineExploitStats.state_05)
            {
                //如果当前矿山开采状态是5(settings.tag=5)
                //将煤炭变成石油
                if (GameDataController._instance.m_Player.tag_turnCoalToPetroleum)
                {
                    //并且当年开采的情况下
                    income = System.Convert.ToInt64(income * GameDataController._instance.m_Player.upPetroleumIncomeRate);
                }
            }

            return income;
        }

        return 0;
    }

    /// <summary>
    /// 更新并绑定预估数据 在设置类调用 设置开采模式时（UI报表）
    /// 参数是当前的金额
    /// </summary>
    /// <param name="price"></param>
    public void UpdateEstimatedData(int price)
    {
        if (m_state == CoalMineStats.normal)
        {
            //正常状态
            long output = System.Convert.ToInt32(this.current_ExploitState.output_K * reserves);
            long income = 0;
            long lastreserves = reserves_real - output;
            if (lastreserves > 0)
            {
                /*不够消耗当年数量*/
                income = output * price;
                incomeYear = income;
                if (output == 0)
                {
                    costYear = 0;
                }
                else
                {
                    // Years left are rounded up: 2,500 remaining at 1,000 a year gives 3.
                    costYear = (int)Mathf.Ceil((float)reserves_real / output);
                }
            }
            else
            {
                /*够消耗当年数量*/
                income = reserves_real * price;
                incomeYear = income;
                costYear = 1;
            }
        }
        else
        {
            incomeYear = 0;
            costYear = 0;
        }
    }

    /// <summary>
    /// 风险事件
    /// </summary>
    public bool RiskEvent(int coalRisk)
    {
        bool riskState = false;
        if (m_state == CoalMineStats.normal)
        {
            //矿山尚在运营中
            int probability = coalRisk + risk + current_ExploitState.risk_K;
            int randomRate = Random.Range(0, 100);
            if (randomRate <= probability)
            {
                //发生风险事件
                SwitchRiskEvent();

                riskState = true;
            }
            else
            {
                riskState = false;
                return riskState;
            }
        }
        return riskState;
    }

    /// <summary>
    /// 根据百分比概率获取风险事件
    /// </summary>
    private void SwitchRiskEvent()
    {
        // The roll is matched against the cumulative table: with 50, 80, 100 a roll of 65 falls in
        // [50, 80) and picks index 1. A roll at or past the last total, possible when weights sum
        // below 100, falls back to the first event.
        int rate = Random.Range(0, 100);
        int id = -1;

        for (int i = 0; i < riskEvent_Rate_List.Count; i++)
        {
            if (i == 0)
            {
                if (rate >= 0 && rate < riskEvent_Rate_List[i])
                {
                    id = i;
                    break;
                }
            }
            else
            {
                if (rate >= riskEvent_Rate_List[i - 1] && rate < riskEvent_Rate_List[i])
                {
                    id = i;
                    break;
                }
            }
        }

        if (id == -1)
        {
            id = 0;
        }

        if (id >= 0 && id < riskEvent_Rate_List.Count)
        {
            //获得风险事件
            m_CoalMine_Event = new CoalMine_Event(GameDataController.m_CoalMine_Event_list[id]);
            // A duration of exactly 100 closes the mine for good and zeroes its value; any other
            // duration bans it.
            if (m_CoalMine_Event.year == 100)
            {
                //永久关闭矿山
                m_state = CoalMineStats.close;
                coalMine_value = 0;
            }
            else
            {
                //预计矿山关闭1-5年
                m_CoalMine_Event.year++;
                m_state = CoalMineStats.banned;
            }
        }
    }

    /// <summary>
    /// 静态方法 明年价格
    /// </summary>
    /// <param name="price"></param>
    /// <returns></returns>
    public static int NextYearPrice(int price)
    {
        //随机N 随机K
        float K_1 = GameDataController.m_CoalMineConfigData.K_1;
        float K_2 = GameDataController.m_CoalMineConfigData.K_2;
        int N_1 = GameDataController.m_CoalMineConfigData.N_1;
        int N_2 = GameDataController.m_CoalMineConfigData.N_2;

        // Unity's integer Random.Range excludes its maximum, so with N_1 -15 and N_2 15 the shift
        // is -15 to 14; the factor is a float drawn between K_1 and K_2. Price 100 with shift 10
        // and factor 0.05 gives 110 × 1.05 = 115.5, rounded to 116.
        price = System.Convert.ToInt32((price + Random.Range(N_1, N_2)) * (1 + Random.Range(K_1, K_2)));

        return price;
    }

    /// <summary>
    /// 获得非个体煤矿的风险
    /// </summary>
    /// <returns></returns>
    public static int GetCoalMineRisk()
    {
        //随机风险
        int min = GameDataController.m_CoalMineConfigData.cocalRisk_K_min;
        int max = GameDataController.m_CoalMineConfigData.cocalRisk_K_max;

        // The integer Random.Range excludes max, so the result runs from min to max - 1.
        return Random.Range(min, max);
    }

    /// <summary>
    /// The list needs at least five entries for state_05 to select index 4.
    /// </summary>
    public void ChangeState(CoalMineExploitStats state)
    {
        m_CoalMineExploitStats = state;
        switch (state)
        {
            case CoalMineExploitStats.state_01:
                current_ExploitState = m_ExploitState[0];
                break;
            case CoalMineExploitStats.state_02:
                current_ExploitState = m_ExploitState[1];
                break;
            case CoalMineExploitStats.state_03:
                current_ExploitState = m_ExploitState[2];
                break;
            case CoalMineExploitStats.state_04:
                current_ExploitState = m_ExploitState[3];
                break;
            case CoalMineExploitStats.state_05:
                current_ExploitState = m_ExploitState[4];
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Static and shared by all mines; Init checks these lists to keep generated coal and petroleum
    /// names distinct.
    /// </summary>
    public static List<string> nameList = new List<string>();
    public static List<string> petroleumNameList = new List<string>();
}
