using System;

/// <summary>
/// 包租婆
/// </summary>
public class Appointment_Ps_TheLandlord : Appointment_Person
{
    /// <summary>
    /// 检查是否可以出现
    /// </summary>
    public void CheckAppearCondition()
    {
        throw new NotImplementedException();
    }
}
