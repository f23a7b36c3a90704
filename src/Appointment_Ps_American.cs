/// <summary>
/// 美国人
/// </summary>
public class Appointment_Ps_American : Appointment_Person
{
}
