/*
 * Keeps one TabBase_OutLine of a group shown at a time. The first ShowFirstTab or ShowTargetTab
 * call runs Init, which hooks each button's click to ShowTargetTab and fills dicTab keyed by tab
 * type. Switching asks the current tab's HideCondition and the target's ShowCondition before
 * changing anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabCtrl_OutLine : MonoBehaviour
{

    public Sprite normalSprite;
    public Sprite highSprite;
    [HideInInspector] public TabBase_OutLine curTab;

    [Header("请根据实际的页签按钮顺序来放入页签按钮对象(顺序为一的页签务必不能放错)")]
    public List<TabBase_OutLine> btns = new List<TabBase_OutLine>();
    public Dictionary<TabType_OutLine, TabBase_OutLine> dicTab = new Dictionary<TabType_OutLine, TabBase_OutLine>();

    public virtual void Init()
    {
        foreach (var item in btns)
        {
            TabType_OutLine temp = item.type;
            item.SetCtrl( this);
            // temp is a fresh variable per iteration, so each listener keeps its own tab type.
            item.btn.onClick.AddListener(() => { 
                GameSoundController._instance.PlayOnClickButtonSound();
                ShowTargetTab(temp);
            });
            // Dictionary.Add throws on a repeated type, so each type may appear only once in btns.
            dicTab.Add(temp, item);
        }
        if (btns.Count != 0)
        {
            curTab = btns[0];
        }
    }
    bool tag_init;
    /// <summary>
    /// 展示 页签按钮们 的首个按钮
    /// </summary>
    public void ShowFirstTab()
    {
        if (!tag_init)
        {
            tag_init = true;
            Init();
        }
        // Null only when btns was empty at Init.
        if (curTab == null)
        {
            Debug.Log(this.gameObject.name + " 的页签控制器页签按钮List为空，请放入页签按钮");
            return;
        }
        for (int i = 0; i < btns.Count; i++)
        {
            if (i == 0)
            {
                btns[i].ShowContent();
            }
            else
            {
                btns[i].HideContent();
            }
        }
        curTab = btns[0];
    }



    /// <summary>
    /// 展示 页签按钮们 中的指定类型按钮
    /// </summary>
    public void ShowTargetTab(TabType_OutLine type)
    {
        if (!tag_init)
        {
            tag_init = true;
            Init();
        }
        if (dicTab.Count == 0)
        {
            Debug.Log(this.gameObject.name + " 的页签控制器页签按钮List为空，请放入页签按钮");
            return;
        }
        // dicTab[type] throws for a type not in btns. Nothing is hidden until both checks pass.
        bool hide = curTab.HideCondition(dicTab[type]);
        if (!hide) return;
        bool show = dicTab[type].ShowCondition(dicTab[type]);
        if (hide && show)
        {
            // Picking the current tab again re-shows it and hides all the others.
            dicTab[type].ShowContent();
            curTab = dicTab[type];
            for (int i = 0; i < btns.Count; i++)
            {
                if (btns[i] == dicTab[type])
                {
                    continue;
                }
                btns[i].HideContent();
            }
        }
        else return;


       

       
    }


}
