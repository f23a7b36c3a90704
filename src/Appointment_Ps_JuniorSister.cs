/// <summary>
/// 学妹
/// </summary>
public class Appointment_Ps_JuniorSister : Appointment_Person
{
}
