/// <summary>
/// 传家宝增幅消耗
/// </summary>
public class HeirloomStrengthenCostData
{
    public int ID;
    /// <summary>
    /// Each row gives one level's talent and diamond cost together.
    /// </summary>
    public int level;
    public int talentCost;//天赋点消耗
    public int diamondCost;//钻石消耗
}
