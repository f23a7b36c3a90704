/// <summary>
/// 企业状态
/// </summary>
public enum CompanyState
{
    None,
    Up,//资产增长
    Tie,//资产持平
    Down,//资产缩小
    Break//破产
}
