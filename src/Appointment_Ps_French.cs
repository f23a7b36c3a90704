/// <summary>
/// 法国人
/// </summary>
public class Appointment_Ps_French : Appointment_Person
{
}
