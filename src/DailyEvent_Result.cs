/// <summary>
/// One possible outcome of a choice. ResultEvent adds its money, health and reputation changes to
/// the player with no affordability check, then runs any special effect bound by SetSpecialEvent.
/// DailyEvent_Choice.RollResult compares rollRate against a 0–99 roll.
/// </summary>
public class DailyEvent_Result: DailyEvent_ChoiceAndResult_Base
{
    /// <summary>
    /// 该结果触发的概率
    /// </summary>
    public int rollRate;

    #region 触发结果事件
    public void ResultEvent()
    {
        DefaultAction();
        if (delSpecialEvent != null)
        {
            delSpecialEvent();
        }
    }
    /// <summary>
    /// 默认效果
    /// </summary>
    public void DefaultAction()
    {
        m_Player.money += money;
        m_Player.SetYearCount();
        m_Player.ChangeHealth(health);
        m_Player.ChangeReputation(reputation);
        m_Player.UpdateHealthIcon();
    }
    #endregion

    public override void SetSpecialEvent()
    {
        if (specialEventID != -1)
        {
            dailyEvent_SpecialEvent.GetSpecialEvent(this);
        }
    }
}
