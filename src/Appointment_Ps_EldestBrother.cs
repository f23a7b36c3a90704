/// <summary>
/// 大哥
/// </summary>
public class Appointment_Ps_EldestBrother : Appointment_Person
{
}
