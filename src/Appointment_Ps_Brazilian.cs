/// <summary>
/// 巴西人
/// </summary>
public class Appointment_Ps_Brazilian : Appointment_Person
{
}
