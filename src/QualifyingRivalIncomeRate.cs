/// <summary>
/// 竞争对手收益区间
/// </summary>
public class QualifyingRivalIncomeRate
{
    public int ID;
    /// <summary>
    /// Three parallel groups, each a rate with its own min and max income pair.
    /// </summary>
    public float rate1;
    public float incomeRateMin_rate1;
    public float incomeRateMax_rate1;
    public float rate2;
    public float incomeRateMin_rate2;
    public float incomeRateMax_rate2;
    public float rate3;
    public float incomeRateMin_rate3;
    public float incomeRateMax_rate3;
}
