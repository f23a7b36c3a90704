/// <summary>
/// 印度人
/// </summary>
public class Appointment_Ps_Indian : Appointment_Person
{
}
