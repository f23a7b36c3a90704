/// <summary>
/// 高冷总裁
/// </summary>
public class Appointment_Ps_CoolPresident : Appointment_Person
{
}
