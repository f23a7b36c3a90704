/*
 * Tuning values for the football club simulation: per-stat random swing factors, pricing base,
 * exponent base and offsets, and a rate list, each copied into BallTeamData by its config
 * constructor.
 */
using System.Collections.Generic;
/// <summary>
/// 足球俱乐部数值配表
/// </summary>
public class BallTeamConfigData
{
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
}
