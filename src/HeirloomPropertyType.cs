/// <summary>
/// 传家宝属性类型（按属性表ID 1001起的顺序）
/// </summary>
public enum HeirloomPropertyType
{
    /// <summary>
    /// None is 0, so each member's value is its table ID minus 1000.
    /// </summary>
    None,
    TotalMoney,//1001
    Cash,//1002
    Health,//1003
    Reputation,//1004
    Room,//1005
    GambleRate,//1006
    CompanyEarningRate,//1007
    RollFereRate//1008
}
