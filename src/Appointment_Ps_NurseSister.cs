/// <summary>
/// 护士小姐姐
/// </summary>
public class Appointment_Ps_NurseSister : Appointment_Person
{
    /// <summary>
    /// 检查是否可以出现（住院时遇到）
    /// </summary>
    public void CheckAppearCondition()
    {
        if (GameProcessData.Instance.goToHospitalTimes >= 1)
        {
            Appear();
        }
    }
}
