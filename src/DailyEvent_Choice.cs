/*
 * Models one player choice in a daily event. ChoicEvent first lets DefaultAction check the
 * player's state and apply this choice's money, health and reputation changes. It then runs any
 * attached special effect, followed by the outcome that RollResult or TestRollResult stored from
 * listDailyEvent_Result. SetSpecialEvent, called from the base Init, binds this choice's special
 * effect and initializes every result with the same player and special-event handler. If no
 * outcome was rolled before ChoicEvent, only pending hint text is shown. A refused choice queues a
 * reason hint and returns the event panel to its choice table.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyEvent_Choice : DailyEvent_ChoiceAndResult_Base
{
    /// <summary>
    /// Signature of the stored outcome action; RollResult and TestRollResult fill it with a
    /// result's ResultEvent.
    /// </summary>
    delegate void delResultWillDo();

    /// <summary>
    /// When true, an accepted choice also plays the good-event sound after its outcome runs.
    /// </summary>
    public bool tag_HaveResult;
    public DailyEvent_Result curResult;

    /// <summary>
    /// Cleared at the start of every roll; null here means ChoicEvent has no outcome to run.
    /// </summary>
    private delResultWillDo resultWillDo;

    public System.Collections.Generic.List<DailyEvent_Result> listDailyEvent_Result = new System.Collections.Generic.List<DailyEvent_Result>();

    #region 输入选项
    public void ChoicEvent()
    {
        // DefaultAction either applies this choice's changes and returns true, or returns false
        // and leaves the player unchanged.
        if (DefaultAction())
        {
            if (delSpecialEvent != null)
            {
                delSpecialEvent();
            }

            if (resultWillDo == null)
            {
                GameHintController._instance.ShowHintText();
            }
            else if (resultWillDo != null)
            {
                resultWillDo();
            }

            if (tag_HaveResult)
            {
                GameSoundController._instance.PlayEventGoodSound();
            }
        }
        else
        {
            // Only the first matching reason is queued. Money is tested before illness here, while
            // DefaultAction tests illness first.
            if (m_Player.money + money < 0)
            {
                GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_NotEnoughMoney_tip"), false, true, false, HintType_Other.Common);
            }
            else if (GameDataController.isill)
            {
                GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_illDonothing"), false, true, false, HintType_Other.Common);
            }
            else if (m_Player.tag_idleAbout)
            {
                GameHintController._instance.ShowOtherInformEventHint(string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutAct")), false, true, false, HintType_Other.Common);
            }
            // The queued hint is shown, the event window is hidden, and the choose table is
            // restored so the next opening starts on the choices.
            GameHintController._instance.ShowHintText();
            dailyEventController.gameObject.SetActive(false);
            dailyEventController.objChooseTable.SetActive(true);
            dailyEventController.objResultTable.SetActive(false);
        }

        // Runs after both accepted and refused choices.
        m_Player.RecordByTotalMoney();
    }
    #endregion

    #region 检测是否满足条件
    /// <summary>
    /// 构建下一步方法：从该对象中的结果事件中随机选取一个
    /// </summary>
    public void RollResult()
    {
        resultWillDo = null;
        curResult = null;
        // Range with int arguments excludes the maximum, so rollNum is 0–99. With rollRate 30, the
        // values 0–30 pick the first result, 31 of 100 rolls. A rollRate of 99 or more always
        // picks it. Whenever the roll exceeds rollRate the list needs a second entry, and entries
        // past index 1 are never chosen.
        int rollNum = UnityEngine.Random.Range(0, 100);        
        if (rollNum <= listDailyEvent_Result[0].rollRate)
        {
            resultWillDo = listDailyEvent_Result[0].ResultEvent;
            curResult = listDailyEvent_Result[0];
        }
        else
        {
            resultWillDo = listDailyEvent_Result[1].ResultEvent;
            curResult = listDailyEvent_Result[1];
        }
    }

    /// <summary>
    /// 测试专用方法
    /// </summary>
    /// <param name="ResultNum">测试设置0是a结果，1是b结果</param>
    public void TestRollResult(int ResultNum)
    {
        resultWillDo = null;
        curResult = null;
        // ResultNum must be a valid index into listDailyEvent_Result.
        resultWillDo = listDailyEvent_Result[ResultNum].ResultEvent;
        curResult = listDailyEvent_Result[ResultNum];
    }

    /// <summary>
    /// 如果该对象拥有的资金是0元时，视为不触发该事件
    /// </summary>
    /// <returns>返回是否设置触发事件为满足条件</returns>
    public bool DefaultAction()
    {
        // An ill or idle player is refused before any money check.
        if (GameDataController.isill)
        {
            return false;
        }
        if (m_Player.tag_idleAbout)
        {
            return false;
        }
        // A player at or below zero money gets true for a choice that does not cost money, but
        // none of its changes are applied. Example: player money 0, choice money +50, so true is
        // returned and money stays 0.
        if (m_Player.money <= 0 && money >= 0)
        {
            return true;
        }
        // Refuses a cost the player cannot cover. Example: player money 30, choice money -50 gives
        // -20, so false is returned.
        if (m_Player.money + money < 0 || GameDataController.isill||m_Player.tag_idleAbout)
        {
            return false;
        }
        // Money, year count, health, reputation and health icon are updated only on this path.
        m_Player.money += money;
        m_Player.SetYearCount();
        m_Player.ChangeHealth(health);
        m_Player.ChangeReputation(reputation);
        m_Player.UpdateHealthIcon();
        return true;
    }
    #endregion

    #region 获取特殊事件
    public override void SetSpecialEvent()
    {
        // -1 is the id meaning "no special event", the default in
        // DailyEvent_DefalutDataForChoiceAndResult.
        if (specialEventID != -1)
        {
            dailyEvent_SpecialEvent.GetSpecialEvent(this);
        }
        // Each result's Init in turn calls that result's own SetSpecialEvent.
        foreach (DailyEvent_Result result in listDailyEvent_Result)
        {
            result.Init(m_Player, dailyEvent_SpecialEvent, dailyEventController);
        }
    }
    #endregion
}
