/// <summary>
/// 大学学长
/// </summary>
public class Appointment_Ps_CollegeBrother : Appointment_Person
{
}
