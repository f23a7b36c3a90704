/*
 * Hosts the manager picker. Init rebuilds four OnHookManagerItem rows under tfContent, one per
 * index, and keys them by type in dicManagerItem so that one row can refresh another type's row.
 * GetManagerType maps an index to a type and GetManagerAddition maps a type to its addition for
 * the rows. ShowTable records which OnHookItem and which of its manager slots is being edited,
 * refreshes every row's surplus and shows the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 经理人选择
/// </summary>
public class OnHookManagerSelect : MonoBehaviour
{
    public Transform tfContent;
    public GameObject objManagerPre;
    [HideInInspector]
    public OnHookItem curItem;
    [HideInInspector]
    public int managerNum;
    public Button btnClose;


    [HideInInspector]
    public List<OnHookManagerItem> listManagerItem = new List<OnHookManagerItem>();
    public Dictionary<OnHookManager_Type, OnHookManagerItem> dicManagerItem = new Dictionary<OnHookManager_Type, OnHookManagerItem>();


    /// <summary>
    /// Addition for each type, read by GetManagerAddition when each row initializes.
    /// </summary>
    public double OrdinaryAddition = 1;
    public double MillionaireAddition = 2;
    public double MultimillionaireAddition = 3;
    public double BillionaireAddition = 4;

    public void Init()
    {
        foreach (Transform item in tfContent)
        {
            // Destroy is deferred to the end of the frame, so the old rows disappear only after
            // the new ones have been created.
            Destroy(item.gameObject);
        }

        

        // Indices 0–3 map to four different types, so the dictionary keys added below are
        // distinct.
        for (int i = 0; i < 4; i++)
        {
            GameObject go = Instantiate(objManagerPre, tfContent);
            OnHookManagerItem comManager = go.GetComponent<OnHookManagerItem>();
            comManager.num = i;
            comManager.m_OnHookManagerSelect = this;
            // num and the picker reference are set first because Init reads both.
            comManager.Init();
            listManagerItem.Add(comManager);

            dicManagerItem.Add(comManager.type, comManager);
        }
    }


    /// <summary>
    /// 获得经理类
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public OnHookManager_Type GetManagerType(int num)
    {
        OnHookManager_Type type = OnHookManager_Type.None;
        switch (num)
        {
            case 0:
                type = OnHookManager_Type.Ordinary;
                break;
            case 1:
                type = OnHookManager_Type.Millionaire;
                break;
            case 2:
                type = OnHookManager_Type.Multimillionaire;
                break;
            case 3:
                type = OnHookManager_Type.Billionaire;
                break;
            // Any index outside 0–3 falls back to Ordinary.
            default:
                type = OnHookManager_Type.Ordinary;
                break;
        }
        return type;
    }

    /// <summary>
    /// 获得对应的加成
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public double GetManagerAddition(OnHookManager_Type type)
    {
        double add = 0;
        switch (type)
        {
            // None falls back to the Ordinary addition, as does any unlisted value.
            case OnHookManager_Type.None:
                add = OrdinaryAddition;
                break;
            case OnHookManager_Type.Ordinary:
                add = OrdinaryAddition;
                break;
            case OnHookManager_Type.Millionaire:
                add = MillionaireAddition;
                break;
            case OnHookManager_Type.Multimillionaire:
                add = MultimillionaireAddition;
                break;
            case OnHookManager_Type.Billionaire:
                add = BillionaireAddition;
                break;
            default:
                add = OrdinaryAddition;
                break;
        }
        return add;
    }

    /// <summary>
    /// 展示列表
    /// </summary>
    public void ShowTable(int num,OnHookItem item)
    {
        curItem = item;
        managerNum = num;

        // Counts may have changed since the panel was last open, so each row recomputes its
        // surplus before the panel shows.
        foreach (OnHookManagerItem mItem in listManagerItem)
        {
            mItem.GetSurplus();
        }
        gameObject.SetActive(true);
    }
}
