using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 外贸
/// </summary>
public class BBC_FTradeController : MonoBehaviour
{
    public List<BBC_FTradeAreaData> listAreaData = new List<BBC_FTradeAreaData>();//外贸区域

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
    }

    public void NextYear()
    {
        throw new NotImplementedException();
    }

    public void ResetData()
    {
        throw new NotImplementedException();
    }
}
