/*
 * Keeps one tab of the science-tree screen visible at a time. Start or ShowFirstBtn sets curTab.
 * ShowCurTab switches to a clicked tab only when the current tab's HideCondition and the clicked
 * tab's ShowCondition both return true, then hides every other button's content.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 科技树界面中的tab面板循环逻辑
/// </summary>
public class ScienceTreeTabBtnController : MonoBehaviour {
    [HeaderAttribute("请根据实际的页签按钮顺序来页签按钮对象(尤其是顺序为一的页签)")]
    /// <summary>
    /// 按照tab顺序挂载的tab按钮
    /// </summary>
    public List<ScienceTreeTabButtonBase> btns = new List<ScienceTreeTabButtonBase>();
    /// <summary>
    /// 正常的Sprite
    /// </summary>
    public Sprite normalSprite;
    /// <summary>
    /// 高亮的Sprite
    /// </summary>
    public Sprite highSprite;
    /// <summary>
    /// 当前展示的页面
    /// </summary>
    [HideInInspector]
    public ScienceTreeTabButtonBase curTab;
    private void Start()
    {
        if(btns.Count!=0)
        curTab = btns[0];
    }
    /// <summary>
    /// 展示第一个按钮界面
    /// </summary>
    public void ShowFirstBtn()
    {
        // Expects at least one button, since btns[0] is read after the loop.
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
    public void ShowCurTab(ScienceTreeTabButtonBase tab)
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        // curTab must already be set by Start or ShowFirstBtn. Clicking the tab that is already
        // current still shows it again and hides the rest.
        bool hide = curTab.HideCondition(tab);
        if (!hide)
        {
            return;
        }
        bool show= tab.ShowCondition(tab);
        if (hide && show)
        {
            // The new tab is shown before the others are hidden, and the loop skips it by
            // reference.
            tab.ShowContent();
            
            curTab = tab;
            for (int i = 0; i < btns.Count; i++)
            {
                if (btns[i] == tab)
                    continue;
                btns[i].HideContent();
            }
        }
        else
        {
            return;
        }
    }
}
