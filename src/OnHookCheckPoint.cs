/*
 * Holds a checkpoint's static config, its persisted state and the runtime object that owns that
 * checkpoint's OnHookItem list. The runtime OnHookCheckPoint links its items into a doubly linked
 * list, initializes them, and forwards the start of calculation to each one. It also resets item
 * and save data, and can hand its item objects to another checkpoint. Checkpoints are chained to
 * each other through formerCheckPoint and nextCheckPoint. Brightness comes from the total income
 * of the level, and each point of brightness adds 2% to an income multiplier.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OnHookCheckPointOriData
{
    public int ID;
    public int checkPointNum;//前往收益的索引
    public OnHookCheckPoint_Type checkPointType;//点位类型
    public double unlockIncome;//解锁金额
    public int costMillionaire;//花费百万经理人
    public int costMultiMmillionaire;//花费千万经理人
    public int costBillionaire;//花费亿万经理人
    public double unlockA;//解锁系数a
    public double unlockB;//解锁系数b
    public double unlockC;//解锁系数c
    public string name = string.Empty;//点位名
    public string bgName = string.Empty;//背景名
    public int fereID;//亲眷
    public string WritePointID = string.Empty;//数数点位统计值
}
[Serializable]
public class OnHookCheckPointSaveData
{
    public int ID;
    public OnHookCheckPoint_Type checkPointType;
    public OnHookCheckPoint_State checkPointState = OnHookCheckPoint_State.Waiting;//点位阶段
    public double formerLight;//点位亮度
    public bool tag_unlock;//是否解锁
    public bool tag_showUnlockMoney;//是否显示解锁需要的收益
    public bool tag_showEntrustBtn;//是否显示委托按钮
    public string name = string.Empty;//点位名
    /// <summary>
    /// Value that ResetSelfData copies back into income.
    /// </summary>
    public double incomeDefault = 100;//默认收益
    public double income = 100;//当前收益
    public double AllIncome = 100;//关卡收益总计
    public List<OnHookItemSaveData> listItemSaveData = new List<OnHookItemSaveData>();//点位包含的产业数据
    //读取Json
    public void Init(OnHookCheckPointOriData oriData)
    {
        // Copies only ID, type and name from the config; every other field keeps its default or
        // its loaded value.
        ID = oriData.ID;
        checkPointType = oriData.checkPointType;
        name = oriData.name;
    }
}

public class OnHookCheckPoint
{
    [HideInInspector]
    public OnHookCheckPointOriData oriData;//原始数据
    [HideInInspector]
    public OnHookCheckPointSaveData saveData;//储存数据
    public OnHookCheckPoint formerCheckPoint;//链表,可用来计算消费量
    public OnHookCheckPoint nextCheckPoint;//链表,可用来计算消费量
    public bool tag_unlock;
    [HideInInspector]
    public OnHookController m_OnHookController;
    public List<OnHookItem> listItems = new List<OnHookItem>();
    [HideInInspector]
    public OnHookMapItem OnHookMapItem;
    [HideInInspector]
    public Appointment_Person fere;

    public void Init()
    {
        RelateAndInitItem();
    }
    /// <summary>
    /// 往下给item赋予计算任务
    /// </summary>
    public void StartCalculating()
    {
        foreach (OnHookItem item in listItems)
        {
            item.StartCalculating();
        }
    }
    /// <summary>
    /// 始化item对方属链表
    /// </summary>
    void RelateAndInitItem()
    {
        // The first item gets only nextItem and the last only formerItem, so the two ends stay
        // null. The first branch reads index k+1, so the list is expected to hold two or more
        // items.
        for (int k = 0; k < listItems.Count; k++)
        {
            OnHookItem curItem = listItems[k];
            if (k == 0)
            {
                curItem.nextItem = listItems[k + 1];
            }
            else if (k == listItems.Count - 1)
            {
                curItem.formerItem = listItems[k - 1];
            }
            else
            {
                curItem.formerItem = listItems[k - 1];
                curItem.nextItem = listItems[k + 1];
            }
            // Each item's own links are set before its Init runs, but later items have not been
            // linked yet at that point.
            curItem.Init();
        }
    }
    /// <summary>
    /// Appends this checkpoint's item objects after any already in newCheckPoint.listItems. It then
    /// rebinds them by position to the new save data, so item k pairs with save entry k and reads
    /// its static data by that entry's ID.
    /// </summary>
    public void MoveDataToNewCheckPoint(OnHookCheckPoint newCheckPoint)
    {
        foreach (OnHookItem item in listItems)
        {
            newCheckPoint.listItems.Add(item);
        }
        for (int k = 0; k < newCheckPoint.saveData.listItemSaveData.Count; k++)
        {
            OnHookItem item = newCheckPoint.listItems[k];
            OnHookItemSaveData itemData = newCheckPoint.saveData.listItemSaveData[k];
            item.saveData = itemData;
            item.oriData = GameDataController.dicOnHookItemData[itemData.ID];
            item.ownCheckPoint = newCheckPoint;
            item.ResetData();
            item.Init();
        }
    }
    /// <summary>
    /// 重置自身数据
    /// </summary>
    public void ResetSelfData()
    {
        // Only the current income is restored; AllIncome and formerLight keep their values.
        saveData.income = saveData.incomeDefault;//重置为进入时的收益
    }
    /// <summary>
    /// 重置item数据
    /// </summary>
    public void ResetItemDataIn()
    {
        //重置itemSaveData
        foreach (OnHookItemSaveData itemData in saveData.listItemSaveData)
        {
            // The save entries are reset first, then each live item re-runs ResetData.
            // ResetItemDataOut follows the same order with ResetDataOut.
            itemData.ResetDataIn();
        }
        foreach (OnHookItem item in listItems)
        {
            item.ResetData();
        }
    }
    public void ResetItemDataOut()
    {
        //重置itemSaveData
        foreach (OnHookItemSaveData itemData in saveData.listItemSaveData)
        {
            itemData.ResetDataOut();
        }
        foreach (OnHookItem item in listItems)
        {
            item.ResetData();
        }
    }

    /// <summary>
    /// 一些item的东西在加载界面的时候初始化
    /// </summary>
    public void InitItem()
    {
        foreach (var item in listItems)
        {
            item.Init();
        }
    }
    /// <summary>
    /// 获得当前亮度
    /// </summary>
    /// <returns></returns>
    public double GetLastLight()
    {
        double light = 0;
        // The string parses to 1e15. Example: AllIncome 4e12 gives sqrt(0.004) ≈ 0.0632, times 150
        // ≈ 9.49, floored to 9. AllIncome 1e15 gives exactly 150.
        string tempSumValue = "1E+15";
        double per = Convert.ToDouble(tempSumValue);
        light = Math.Floor(150 * Math.Sqrt(saveData.AllIncome / per));
        return light;
    }
    /// <summary>
    /// 获得之前亮度加成
    /// </summary>
    /// <returns></returns>
    public double GetFormerAddition()
    {
        double addition = 0;
        // Example: formerLight 10 gives 1 + 0.2 = 1.2.
        addition = 1 + saveData.formerLight * 0.02;
        return addition;
    }
    /// <summary>
    /// 获得本关亮度加成
    /// </summary>
    /// <returns></returns>
    public double GetLastAddition()
    {
        double addition = 0;
        double light = GetLastLight();
        // Example: brightness 150 gives 1 + 3 = 4.
        addition = 1 + light * 0.02;
        return addition;
    }
}
