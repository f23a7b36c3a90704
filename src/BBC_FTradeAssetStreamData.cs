/// <summary>
/// 外贸资产流转数据
/// </summary>
public class BBC_FTradeAssetStreamData
{
    public int ID;
    /// <summary>
    /// The last row whose upRateDifference the gap reaches supplies assetOutRate.
    /// </summary>
    public double upRateDifference;
    public double assetOutRate;
}
