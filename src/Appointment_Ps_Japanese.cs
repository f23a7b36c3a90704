/// <summary>
/// 日本人
/// </summary>
public class Appointment_Ps_Japanese : Appointment_Person
{
}
