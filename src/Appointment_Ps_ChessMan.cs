/// <summary>
/// 棋手
/// </summary>
public class Appointment_Ps_ChessMan : Appointment_Person
{
}
