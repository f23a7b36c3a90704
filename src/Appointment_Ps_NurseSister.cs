using System;

/// <summary>
/// 护士小姐姐
/// </summary>
public class Appointment_Ps_NurseSister : Appointment_Person
{
    /// <summary>
    /// 检查是否可以出现
    /// </summary>
    public void CheckAppearCondition()
    {
        throw new NotImplementedException();
    }
}
