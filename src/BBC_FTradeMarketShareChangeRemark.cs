/// <summary>
/// 外贸市场份额变化评论
/// </summary>
public class BBC_FTradeMarketShareChangeRemark
{
    /// <summary>
    /// Holds data only: money sits beside its default and coefficient values and the remark text.
    /// </summary>
    public int ID;
    public long money_default;
    public long money_coefficient;
    public long money;
    public string remark;
}
