/// <summary>
/// 产业名（按产业表ID 1001起的顺序）
/// </summary>
public enum IndustryName
{
    /// <summary>
    /// Null takes value 0, so each industry's value is its ID minus 1000.
    /// </summary>
    Null,//没有
    Game,//1001
    Estate,//1002
    Elec,//1003
    Drink,//1004
    Online,//1005
    ZhiYaoChang,//1006
    XinPianChang,//1007
    RenGongZhiNeng//1008
}
