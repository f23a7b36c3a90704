/// <summary>
/// 福利女神
/// </summary>
public class Appointment_Ps_WelfareGoddess : Appointment_Person
{
}
