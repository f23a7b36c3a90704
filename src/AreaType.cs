/// <summary>
/// 外贸区域（按区域表ID 1001起的顺序）
/// </summary>
public enum AreaType
{
    /// <summary>
    /// The default value. BBC_FTradeController starts its fastest-area search from it.
    /// </summary>
    None,
    NorthAmerica,//1001
    SouthAmerica,//1002
    European,//1003
    Africa,//1004
    MiddleEast,//1005
    Asia,//1006
    SoutheastAsia,//1007
    Australia//1008
}
