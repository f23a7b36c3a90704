public class InvestData
{
    /// <summary>
    /// Matches the id of the InvestBasis entry it came from.
    /// </summary>
    public int id;//copy Form InvestBasis
    public long investNum;//投资金额
    public int luckyNum;//运气
    public float marketNum;//市场 客流
}
