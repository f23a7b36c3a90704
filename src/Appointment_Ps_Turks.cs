/// <summary>
/// 土耳其人
/// </summary>
public class Appointment_Ps_Turks : Appointment_Person
{
}
