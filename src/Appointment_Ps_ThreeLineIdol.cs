/// <summary>
/// 三线明星
/// </summary>
public class Appointment_Ps_ThreeLineIdol : Appointment_Person
{
    /// <summary>
    /// AppointmentController.ResetData sets this back to 0 each game, and CheckAppearCondition
    /// compares it with appearBrokeNum.
    /// </summary>
    public int IndustryBrokeNum;//行业破产次数
    private const int appearBrokeNum = 3;//破产三次出现

    /// <summary>
    /// 检查是否可以出现
    /// </summary>
    public void CheckAppearCondition()
    {
        // The third bankruptcy in a game triggers Appear; later ones change nothing.
        if (IndustryBrokeNum >= appearBrokeNum)
        {
            Appear();
        }
    }
}
