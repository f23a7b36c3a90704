/*
 * Runs the solo boost shop: 300 purchasable boosts spread over 10 items, with up to ten unused
 * boosts shown at a time. Init builds the data list, copies in the saved used flags, creates ten
 * UI slots, links each data entry to its hook item and slot, and fills the slots. Only after that
 * does UpdateUI start refreshing whether each boost is affordable. ResetDatas clears the flags,
 * and ResetUI then rebuilds the slots in the same order Init uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OnHookSoloAddition : MonoBehaviour
{
    //需要获取总控制器，获得对应关卡Item的Data
    public OnHookController m_OnHookController;
    public GameObject objItemPre;
    public Transform tfContent;
    //统计一共生成了几个Item（最开始生成时）
    [HideInInspector]
    public int showNum = 0;
    //控制所有的SoloItem是否允许刷新
    private bool tag_allowUpdateUI;

    /// <summary>
    /// A boost costs floor(baseCost × costMul^mul); with the defaults the first costs 10000 and the
    /// second 40000.
    /// </summary>
    public double baseCost = 10000;
    public double costMul = 4;
    //增幅倍数
    public double addition = 3;

    //存放所有的Data，无论使用或者未使用，都在首次被实例化出来后，不再重新实例化
    [HideInInspector]
    public List<OnHookSoloAdditionItemData> listSoloDatas = new List<OnHookSoloAdditionItemData>();
    /// <summary>
    /// The ten UI slots; CreateSoloItems destroys and rebuilds them.
    /// </summary>
    [HideInInspector]
    public List<OnHookSoloAdditionItem> listSoloItems = new List<OnHookSoloAdditionItem>();

    //一》初始化
    //1.生成List<Data>
    //2.对匹配记录List<Data>
    //3.生成List<Item>
    //4.把List<Data>和List<Item>相互关联
    //5.放置List<Item>的显示内容，即放置关卡item的效果


    public void Init()
    {
        CreateDatas();
        MatchDatas();
        CreateSoloItems();
        RelateDatasAndItems();
        InitSoloItemDisplay();
        tag_allowUpdateUI = true;
    }


    //二》刷新
    public void UpdateUI()
    {
        if (!this.tag_allowUpdateUI)
        {
            return;
        }
        //刷新所有升级元素的状态
        foreach (OnHookSoloAdditionItem item in this.listSoloItems)
        {
            item.JudgeUpgrade();
        }
    }


    public void CreateDatas()
    {
        // Each entry's list index equals its mul: entry 10i+j targets item j with price exponent
        // 10i+j, so the boosts cycle through items 0 to 9 at rising prices.
        for (int i = 0; i < 30; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                OnHookSoloAdditionItemData newData = new OnHookSoloAdditionItemData();
                newData.num = j;
                int tmp = 10 * i + j;
                newData.mul = System.Math.Floor(System.Convert.ToDouble(tmp));
                listSoloDatas.Add(newData);
            }
        }
    }

    /// <summary>
    /// When the test reset flag is set, the fresh list replaces the saved one and every item's
    /// soloAdditionMul goes back to 1 before saving. An empty saved list is also replaced by the
    /// fresh one. Otherwise the saved used flags are copied onto the fresh list by index.
    /// </summary>
    public void MatchDatas()
    {
        LocalSelfJsonData jd = PlayerPrfsTools.PlayData;
        if (m_OnHookController.tag_testResetSoloItemAddition)
        {
            jd.m_OnHookSoloItemDataState.listData = listSoloDatas;
            //重制所有的solo效果
            foreach (OnHookItem item in m_OnHookController.curCheckPoint.listItems)
            {
                item.saveData.soloAdditionMul = 1;
                item.UpdateIncomeText();
            }
            PlayerPrfsTools.Instance.SaveUserData(jd);
            return;
        }
        if (jd.m_OnHookSoloItemDataState.listData.Count == 0)
        {
            jd.m_OnHookSoloItemDataState.listData = this.listSoloDatas;
            PlayerPrfsTools.Instance.SaveUserData(jd);
        }
        else
        {
            for (int i = 0; i < jd.m_OnHookSoloItemDataState.listData.Count; i++)
            {
                this.listSoloDatas[i].tag_used = jd.m_OnHookSoloItemDataState.listData[i].tag_used;
            }
        }
    }

    /// <summary>
    /// Destroys every child of tfContent and creates ten slots, each with a back reference; data
    /// entry i among the first ten is pointed at slot i.
    /// </summary>
    public void CreateSoloItems()
    {
        //先清楚数据
        this.listSoloItems.Clear();
        foreach (Transform item in this.tfContent)
        {
            Destroy(item.gameObject);
        }
        //再生成新的
        for (int i = 0; i < 10; i++)
        {
            GameObject newGO = GameObject.Instantiate(objItemPre, this.tfContent);
            OnHookSoloAdditionItem newItem = newGO.GetComponent<OnHookSoloAdditionItem>();
            //这里给予关联
            newItem.m_OnHookSoloAddition = this;
            listSoloItems.Add(newItem);
            //首次实例化后，需要进行关联，双向关联
            this.listSoloDatas[i].m_OnHookSoloAdditionItem = newItem;
        }
    }

    /// <summary>
    /// Uses num to link each data entry to item num of the current checkpoint and to slot num. It
    /// needs at least ten checkpoint items and the slots created by CreateSoloItems.
    /// </summary>
    public void RelateDatasAndItems()
    {
        //如果老板没有开启他的第一个item，则return
        if (this.m_OnHookController.curCheckPoint == null)
        {
            return;
        }
        foreach (OnHookSoloAdditionItemData itemData in this.listSoloDatas)
        {
            itemData.m_OnHookItem = this.m_OnHookController.curCheckPoint.listItems[itemData.num];
            itemData.m_OnHookSoloAdditionItem = this.listSoloItems[itemData.num];
        }
    }

    //描绘手头上前10个元素
    public void InitSoloItemDisplay()
    {
        // Collects the first ten unused entries in list order and marks each as shown, pads the
        // list with null up to ten, and gives slot i the i-th entry; a null hides that slot.
        List<OnHookSoloAdditionItemData> listData = new List<OnHookSoloAdditionItemData>();
        //迭代出未使用状态中，前10个元素
        foreach (OnHookSoloAdditionItemData itemData in this.listSoloDatas)
        {
            if (!itemData.tag_used)
            {
                //标记当前也被展示
                itemData.tag_show = true;
                listData.Add(itemData);
            }
            if (listData.Count == 10)
            {
                break;
            }
        }
        if (listData.Count < 10)
        {
            int num = 10 - listData.Count;
            for (int i = 0; i < num; i++)
            {
                listData.Add(null);
            }
        }
        //迭代showItem
        for (int i = 0; i < listData.Count; i++)
        {
            listSoloItems[i].Init(listData[i]);
        }
    }

    //重置List<Data>标记
    public void ResetDatas()
    {
        foreach (OnHookSoloAdditionItemData data in listSoloDatas)
        {
            data.tag_used = false;
            data.tag_show = false;
        }
        PlayerPrfsTools.PlayData.m_OnHookSoloItemDataState.listData = listSoloDatas;
    }

    /// <summary>
    /// Repeats Init's rebuild without creating or matching data; does nothing when there is no
    /// current checkpoint.
    /// </summary>
    public void ResetUI()
    {
        //如果老板没有开启他的第一个item，则return
        if (this.m_OnHookController.curCheckPoint == null)
        {
            return;
        }
        //创造items
        this.CreateSoloItems();
        //关联items和data
        this.RelateDatasAndItems();
        //描绘初始的state
        this.InitSoloItemDisplay();
        //显示初始state
        this.UpdateUI();
    }
}
