/*
 * Shows a random event gated by reputation and applies the player's choice. TriggerDailyEvent
 * finds the reputation band, rolls the trigger chance, picks an event by weight within that band,
 * fills in the choice texts and queues the hint. OnClickYes and OnClickNo run the chosen option,
 * which may close the panel by itself, and then either show the result page or close. Init must
 * run before any trigger because it binds every event item to the player, this controller and the
 * special-event component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日（每年）声望事件：按声望查触发概率，触发后在该声望区间的事件里按权重抽一个，
/// 通过提示队列弹出选择面板，选择后显示结果面板。
/// </summary>
public class DailyEventController : MonoBehaviour
{
    public Player m_Player;
    public DailyEvent_SpecialEvent m_DailyEvent_SpecialEvent;

    public GameObject objChooseTable;
    public GameObject objResultTable;

    public Text txEventName;
    public Text txYes;
    public Text txNo;
    public Text txResult;

    private DailyEvent_Item curItem;
    private DailyEvent_Choice curChoice;

    /// <summary>
    /// Guards the one-time binding in Init, so calling Init again does not bind the items a second
    /// time.
    /// </summary>
    private bool tag_init;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        m_DailyEvent_SpecialEvent.Init();
        //特殊事件的委托是+=绑定的，只绑定一次
        if (!tag_init)
        {
            tag_init = true;
            foreach (DailyEvent_Item item in GameDataController.DailyEvent_Reputation_Content_Datas)
            {
                item.Init(m_Player, m_DailyEvent_SpecialEvent, this);
            }
        }
        objChooseTable.SetActive(true);
        objResultTable.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 声望所在区间 = 触发概率表中propertyValues不大于当前声望的最大一行；
    /// 该区间的事件是propertySection等于该行propertyValues的事件。
    /// </summary>
    public void TriggerDailyEvent()
    {
        int reputation = m_Player.GetReputation();
        DailyEvent_TriggerRate curRate = null;
        foreach (DailyEvent_TriggerRate rate in GameDataController.DailyEvent_Reputation_TriggerRate_Datas)
        {
            // Keeps the largest threshold that is not above the reputation: thresholds 0, 100 and
            // 500 with reputation 320 select 100; if reputation is below every threshold, no event
            // happens.
            if (rate.propertyValues <= reputation && (curRate == null || rate.propertyValues > curRate.propertyValues))
            {
                curRate = rate;
            }
        }
        if (curRate == null)
        {
            return;
        }
        // Random.Range(0,100) yields 0..99, so a rate of 30 fires on 30 of the 100 values and a
        // rate of 100 or more always fires.
        if (Random.Range(0, 100) >= curRate.rate)
        {
            return;
        }

        List<DailyEvent_Item> listItem = new List<DailyEvent_Item>();
        int allWeight = 0;
        foreach (DailyEvent_Item item in GameDataController.DailyEvent_Reputation_Content_Datas)
        {
            if (item.propertySection == curRate.propertyValues)
            {
                listItem.Add(item);
                allWeight += item.rollWeight;
            }
        }
        // If the band has no events or all its weights are 0, curItem is left unchanged and
        // nothing is shown.
        if (allWeight <= 0)
        {
            return;
        }

        //按权重抽取
        int roll = Random.Range(0, allWeight);
        // Because roll is below allWeight, an item is always chosen here when all weights are
        // non-negative.
        foreach (DailyEvent_Item item in listItem)
        {
            if (roll < item.rollWeight)
            {
                curItem = item;
                break;
            }
            roll -= item.rollWeight;
        }

        txEventName.text = curItem.eventName;
        txYes.text = curItem.yes_Content;
        txNo.text = curItem.no_Content;
        objChooseTable.SetActive(true);
        objResultTable.SetActive(false);

        GameHintController._instance.ShowDailyEventHint();
    }

    public void OnClickYes()
    {
        // Index 0 is the yes option and index 1 the no option, so each event needs at least two
        // choices.
        Choose(curItem.listDailyEvent_Choice[0]);
    }

    public void OnClickNo()
    {
        Choose(curItem.listDailyEvent_Choice[1]);
    }

    void Choose(DailyEvent_Choice choice)
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        curChoice = choice;
        // RollResult runs before ChoicEvent, so curResult is already set when the event runs and
        // when the result text is built.
        if (curChoice.tag_HaveResult)
        {
            curChoice.RollResult();
        }
        curChoice.ChoicEvent();

        //条件不满足时ChoicEvent已经关闭了面板
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (curChoice.tag_HaveResult)
        {
            txResult.text = curChoice.curResult.txWords + curChoice.curResult.specialEventWords;
            objChooseTable.SetActive(false);
            objResultTable.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void CloseResult()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
        // Resets the pages so that the next event opens on the choice page.
        objChooseTable.SetActive(true);
        objResultTable.SetActive(false);
        GameHintController._instance.ShowHintText();
    }
}
