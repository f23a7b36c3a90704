using UnityEngine;
using UnityEngine.UI;

public class TabCtrl_OutLine_Store : TabCtrl_OutLine
{
    /// <summary>
    /// Same registration as the base Init: one click listener and one dictionary entry per button,
    /// with btns[0] as current (none when the list is empty).
    /// </summary>
    public override void Init()
    {
        foreach (var item in btns)
        {
            TabType_OutLine temp = item.type;
            item.SetCtrl(this);
            item.btn.onClick.AddListener(() => {
                GameSoundController._instance.PlayOnClickButtonSound();
                ShowTargetTab(temp);
            });
            dicTab.Add(temp, item);
        }
        if (btns.Count != 0)
        {
            curTab = btns[0];
        }
    }
}
