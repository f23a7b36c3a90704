/*
 * Describes one daily event: its id, weighting values, button texts, buttons and choices. Init
 * forwards the player, special-event handler and controller to every choice, and each choice in
 * turn initializes its results, so one call prepares the whole tree.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class DailyEvent_Item
{
    public int ID;//事件编号

    public string eventName;//名

    public int propertySection;//属性区间

    public int rollWeight;//规划转轮池权重

    public int rollRate;//确定的事件触发概率

    #region 该事件自带的文本(血泪控制）
    public string yes_Content;
    public string no_Content;
    #endregion

    #region 该事件的两按钮事件
    public Button btnYes;
    public Button btnNo;
    #endregion

    public DailyEvent_SpecialEvent dailyEvent_SpecialEvent;

    public List<DailyEvent_Choice> listDailyEvent_Choice = new List<DailyEvent_Choice>();

    public void Init(Player player, DailyEvent_SpecialEvent dailyEvent_SpecialEvent, DailyEventController dailyEventController)
    {
        this.dailyEvent_SpecialEvent = dailyEvent_SpecialEvent;
        // An empty choice list leaves the event with nothing initialized.
        foreach (DailyEvent_Choice choice in listDailyEvent_Choice)
        {
            choice.Init(player, dailyEvent_SpecialEvent, dailyEventController);
        }
    }

    public void ShowResult()
    {
    }
}
