/// <summary>
/// 篮球队长
/// </summary>
public class Appointment_Ps_BasketballCaptain : Appointment_Person
{
}
