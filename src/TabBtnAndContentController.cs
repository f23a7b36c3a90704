using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 页签按钮及页签按钮关联的内容控制脚本
/// </summary>
public class TabBtnAndContentController : MonoBehaviour
{
    public Sprite normalSprite;
    public Sprite highSprite;
    [HideInInspector] public TabButtonBase curTab;
    [Header("请根据实际的页签按钮顺序来页签按钮对象(尤其是顺序为一的页签)")]
    public List<TabButtonBase>  btns = new List<TabButtonBase>();


    private void Start()
    {
        // Leaves curTab null when the list is empty.
        if (btns.Count != 0)
        {
            curTab = btns[0];
        }
    }

    /// <summary>
    /// 展示 页签按钮们 的首个按钮
    /// </summary>
    public void ShowFirstBtn()
    {
        // Each tab's own conditions apply, but btns[0] becomes current even if it refused.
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
    /// 展示 页签按钮们 中的指定按钮
    /// </summary>
    public virtual void ShowCurTab(TabButtonBase tab)
    {
        // The current tab is hidden before the target is asked. If the target refuses, the old tab
        // is shown again and stays current.
        bool hide= curTab.HideContent();
        if (!hide) return;
        bool show = tab.ShowContent();
        if (show)
        {
            curTab = tab;
            for (int i = 0; i < btns.Count; i++)
            {
                if (btns[i] == tab )
                {
                    continue;
                }
                btns[i].HideContent();
            }
        }
        else
        {
            curTab.ShowContent();
        }


       
    }

   
}
