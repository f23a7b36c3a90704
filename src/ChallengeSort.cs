/// <summary>
/// 挑战类型（按挑战表ID 1001起的顺序）
/// </summary>
public enum ChallengeSort
{
    /// <summary>
    /// Because None is 0, each later value's position equals its challenge ID minus 1000.
    /// </summary>
    None,
    TotalMoney,//1001 总资产
    Room,//1002 背包
    HouseValue,//1003 房产
    CompanyEarning,//1004 公司收益
    CompanyAsset,//1005 公司资产
    Reputation,//1006 名声
    BallTeamRank,//1007 球队排名
    BoxOfficeRank//1008 票房排名
}
