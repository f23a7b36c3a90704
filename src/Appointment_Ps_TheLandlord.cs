/// <summary>
/// 包租婆
/// </summary>
public class Appointment_Ps_TheLandlord : Appointment_Person
{
    private const int appearHouseCount = 3;//拥有三套房出现

    /// <summary>
    /// 检查是否可以出现
    /// </summary>
    public void CheckAppearCondition()
    {
        // Three or more houses in the knapsack trigger Appear, which ignores repeat calls in the
        // same game.
        if (GameDataController._instance.m_Player.knapsackController.GetHouseCount() >= appearHouseCount)
        {
            Appear();
        }
    }
}
