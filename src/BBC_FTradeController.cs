/*
 * Simulates foreign trade markets per area, keyed by AreaType. Init copies the area table and
 * calls ResetData, which fills both dictionaries; NextYear relies on those keys already existing.
 * Each year every area grows by a random rate, then part of each slower area's market flows to the
 * fastest area.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 外贸
/// </summary>
public class BBC_FTradeController : MonoBehaviour
{
    public List<BBC_FTradeAreaData> listAreaData = new List<BBC_FTradeAreaData>();//外贸区域
    public Dictionary<AreaType, float> dicUpRate = new Dictionary<AreaType, float>();//各区域本年增长率(%)
    public Dictionary<AreaType, long> dicMarket = new Dictionary<AreaType, long>();//各区域市场规模

    /// <summary>
    /// 读表后建立外贸区域
    /// </summary>
    public void Init()
    {
        listAreaData.Clear();
        foreach (var item in GameDataController.BBC_FTradeAreaData_data)
        {
            listAreaData.Add(item.Value);
        }
        ResetData();
    }

    /// <summary>
    /// 每年：各区域在上下限之间随机增长率，市场按增长率变化；
    /// 增长慢的区域按资产流转表把一部分市场流向增长最快的区域
    /// </summary>
    public void NextYear()
    {
        AreaType fastest = AreaType.None;
        foreach (BBC_FTradeAreaData area in listAreaData)
        {
            // Drawn as an int, so rates are whole percentages.
            dicUpRate[area.areaType] = UnityEngine.Random.Range(area.upRate_min, area.upRate_max + 1);
            // Example: a market of 1,000 at rate 5 gains 50 and reaches 1,050. A negative rate
            // shrinks it the same way.
            dicMarket[area.areaType] += (long)(dicMarket[area.areaType] * dicUpRate[area.areaType] / 100f);
            // The comparison is strict, so on a tie the earliest area in listAreaData stays
            // fastest.
            if (fastest == AreaType.None || dicUpRate[area.areaType] > dicUpRate[fastest])
            {
                fastest = area.areaType;
            }
        }
        foreach (BBC_FTradeAreaData area in listAreaData)
        {
            double difference = dicUpRate[fastest] - dicUpRate[area.areaType];
            double outRate = 0;
            // Every row is scanned and the last one reached wins. Example: a gap of 6 with rows at
            // 3, 5 and 10 uses the row at 5. A gap below every row leaves the rate at 0.
            foreach (BBC_FTradeAssetStreamData stream in GameDataController.BBC_FTradeAssetStreamData_data)
            {
                if (difference >= stream.upRateDifference)
                {
                    outRate = stream.assetOutRate;
                }
            }
            long outMoney = (long)(dicMarket[area.areaType] * outRate);
            dicMarket[area.areaType] -= outMoney;
            // For the fastest area the gap is 0, so any outflow returns to itself with no net
            // change.
            dicMarket[fastest] += outMoney;
        }
    }

    /// <summary>
    /// 一局结束：增长率与市场回到表中默认值
    /// </summary>
    public void ResetData()
    {
        foreach (BBC_FTradeAreaData area in listAreaData)
        {
            dicUpRate[area.areaType] = area.upRate_default;
            dicMarket[area.areaType] = area.marketShare_default * area.marketShare_coefficient;
        }
    }
}
