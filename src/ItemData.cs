/// <summary>
/// 物品数据（item_data 表一行）
/// </summary>
public class ItemData
{
    public int ID;
    public string name;
    public int price_max;//最高价
    public int price_min;//最低价
    public int p_Normal;//正常概率（百分比）
    public float x_Normal;//正常倍数
    public int p_Low;//暴跌概率
    public float x_Low;//暴跌倍数
    public int p_Height;//暴涨概率
    public float x_Height;//暴涨倍数
    public string low_Text;//暴跌提示
    public string height_Text;//暴涨提示
    public string iconName;
    public string txIntroduce;//物品介绍

    public bool tag_default = true;//默认物品
    public bool tag_unlock = true;//已解锁
    public bool tag_sell = true;//可出售

    public ItemName m_ItemName;

    /// <summary>
    /// Set only by CalculateCurrentPrice and read through GetCurrentPrice.
    /// </summary>
    private long currentPrice;//当前价格

    /// <summary>
    /// 每年刷新商店时计算当前价格：在最低价和最高价之间随机，再按概率暴跌、暴涨或正常
    /// 暴跌和暴涨会加入当年的物品事件提示
    /// </summary>
    public void CalculateCurrentPrice()
    {
        // The int overload of Random.Range excludes its upper bound, so adding 1 makes price_max
        // reachable; 100 and 120 give any whole number from 100 to 120.
        float price = UnityEngine.Random.Range(price_min, price_max + 1);
        // rate runs from 0 to 99; with p_Low 10 and p_Height 5, 0 to 9 is a crash, 10 to 14 a boom
        // and 15 to 99 normal.
        int rate = UnityEngine.Random.Range(0, 100);

        if (rate < p_Low)
        {
            // The cast to long drops the fraction: 105 times 0.5 gives 52.
            currentPrice = (long)(price * x_Low);
            GameHintController._instance.ShowItemEventHint(low_Text, false);
        }
        else if (rate < p_Low + p_Height)
        {
            currentPrice = (long)(price * x_Height);
            GameHintController._instance.ShowItemEventHint(height_Text, true);
        }
        else
        {
            currentPrice = (long)(price * x_Normal);
        }
    }

    public long GetCurrentPrice()
    {
        return currentPrice;
    }
}
