/// <summary>
/// 高中班花
/// </summary>
public class Appointment_Ps_HighSchoolClassFlower : Appointment_Person
{
}
