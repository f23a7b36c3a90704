/// <summary>
/// 物品名（按物品表ID 1001起的顺序）
/// </summary>
public enum ItemName
{
    /// <summary>
    /// BTC takes value 0, so each item's value is its ID minus 1001, e.g. Car is 3.
    /// </summary>
    BTC,//1001
    Phone,//1002
    Goal,//1003
    Car,//1004
    White,//1005
    Seeds,//1006
    Domain,//1007
    Jade,//1008
    Gouliang,//1009
    Baobao,//1010
    Wanju//1011
}
