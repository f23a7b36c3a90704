/// <summary>
/// 外贸区域数据
/// </summary>
public class BBC_FTradeAreaData
{
    public int ID;
    public AreaType areaType;
    public string name;
    public float upRate_default;
    /// <summary>
    /// Yearly growth is a whole number drawn from upRate_min to upRate_max, both inclusive.
    /// </summary>
    public int upRate_min;
    public int upRate_max;
    /// <summary>
    /// The starting market is marketShare_default times marketShare_coefficient.
    /// </summary>
    public long marketShare_default;
    public long marketShare_coefficient;
    public int competition_default;
}
