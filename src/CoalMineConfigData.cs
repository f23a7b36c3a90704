using System;
using System.Collections.Generic;

public class CoalMineConfigData
{
    public int A_risk;//#风险概率修正值
    public int B_risk;//#风险概率修正值
    public int P_money;//#价格系数
    /// <summary>
    /// NextYearPrice passes K_1 as the lower bound of the price factor and K_2 as the upper.
    /// </summary>
    public float K_1;//#价格波动概率 上限
    public float K_2;//#价格波动概率 下限
    public int N_1 = -15;//#价格波动数值 最小
    public int N_2 = 15;//#价格波动数值 最大

    public int cocalRisk_K_min;
    public int cocalRisk_K_max;

    public float cost_K = 0.1f;//#成本系数修正值

    /// <summary>
    /// Indexed 0 to 4 by CoalMineExploitStats, so it needs at least five entries.
    /// </summary>
    public List<ExploitState> m_ExploitState = new List<ExploitState>();
}

public class ExploitState
{
    public string exploit_nam = String.Empty;
    public float output_K;
    public int risk_K;
}
