/// <summary>
/// 包租婆
/// </summary>
public class Appointment_Ps_TheLandlord : Appointment_Person
{
    //拥有这么多套房产时出现
    public int appearHouseCount = 3;

    /// <summary>
    /// 检查是否可以出现：买房后房产够多且尚未出现时，显示按钮并移出翻牌池
    /// </summary>
    public void CheckAppearCondition()
    {
        if (objBtn.activeSelf || GameDataController._instance.m_Player.knapsackController.GetHouseCount() < appearHouseCount)
        {
            return;
        }
        objBtn.SetActive(true);
        if (GameDataController.Appointment_FactRollPersons_Datas.Remove(this))
        {
            GameDataController._instance.m_Player.m_Payment_Recreation_RollFere.allWeight -= rollWeight;
        }
        GameDataController._instance.m_AppointmentController.listDefaultIsShow.Add(this);
        GameHintController._instance.ShowAppointmentHidePersonEventHint(name + "：" + meetWords);
    }
}
