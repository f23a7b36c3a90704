/// <summary>
/// 沙特人
/// </summary>
public class Appointment_Ps_Saudi : Appointment_Person
{
}
