using System;

/// <summary>
/// 满腹经纶的年轻人
/// </summary>
public class Appointment_Ps_ArtisticYoungPeople : Appointment_Person
{
    public bool blYoung;//年龄显示为18

    /// <summary>
    /// 满腹经纶技能
    /// </summary>
    public void Skill()
    {
        throw new NotImplementedException();
    }
}
