/// <summary>
/// 拜金女
/// </summary>
public class Appointment_Ps_MaterialGirl : Appointment_Person
{
    private const long appearTotalMoney = 10000000;//总资产达到一千万出现

    /// <summary>
    /// 检查是否可以出现
    /// </summary>
    public void CheckAppearCondition()
    {
        // A total of exactly 10,000,000 passes. Appear ignores any call after the first in a game.
        if (GameDataController._instance.m_Player.GetTotalMoney() >= appearTotalMoney)
        {
            Appear();
        }
    }
}
