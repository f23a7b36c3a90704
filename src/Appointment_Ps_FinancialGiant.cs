/// <summary>
/// 金融大鳄
/// </summary>
public class Appointment_Ps_FinancialGiant : Appointment_Person
{
    public float IndustryIncomeAdding;//产业收益加成
}
