/// <summary>
/// 火辣老师
/// </summary>
public class Appointment_Ps_SpicyTeacher : Appointment_Person
{
}
