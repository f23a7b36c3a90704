/// <summary>
/// 金融大鳄
/// </summary>
public class Appointment_Ps_FinancialGiant : Appointment_Person
{
    public float IndustryIncomeAdding = 5;//产业收益加成（婚后产业收益率+5）
}
