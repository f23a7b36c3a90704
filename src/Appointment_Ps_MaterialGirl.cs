using System;

/// <summary>
/// 拜金女
/// </summary>
public class Appointment_Ps_MaterialGirl : Appointment_Person
{
    /// <summary>
    /// 检查是否可以出现
    /// </summary>
    public void CheckAppearCondition()
    {
        throw new NotImplementedException();
    }
}
