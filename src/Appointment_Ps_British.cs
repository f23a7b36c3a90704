/// <summary>
/// 英国人
/// </summary>
public class Appointment_Ps_British : Appointment_Person
{
}
