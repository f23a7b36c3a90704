/// <summary>
/// 小学同学
/// </summary>
public class Appointment_Ps_PrimarySchoolClassmates : Appointment_Person
{
}
