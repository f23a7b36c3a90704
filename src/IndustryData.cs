/// <summary>
/// 产业数据（industry_data 表一行）
/// </summary>
public class IndustryData
{
    public int ID;
    public string name;
    public float income;//收益率
    public int freezeTime;//收益冻结时间
    public float basePrice;//基础股价
    public float stop_K;//停业系数
    public float sale_K;//出售系数
    public float start_K;//创立系数
    public int createCount;//创立股数
    public float F_Min;//波动最小值
    public float F_Max;//波动最大值
    public float price_Min_K;//最低股价系数
    public bool tag_show = true;//是否显示

    public IndustryName m_IndustryName;

    public float currentPrice;//当前股价
    public float F_value = 1;//当前波动系数

    /// <summary>
    /// 每局开始时重置股价
    /// </summary>
    public void Init()
    {
        currentPrice = basePrice;
        F_value = 1;
    }

    /// <summary>
    /// 刷新波动系数（球队成绩等带来的估值变化）
    /// </summary>
    public void Refresh_Fvalue(float value)
    {
        F_value = value;
    }

    /// <summary>
    /// 按比例提高当前股价，例如0.3为上涨30%，返回上涨的比例
    /// </summary>
    public float RecalculatePriceData(IndustryName industryName, float incresePrice)
    {
        currentPrice += currentPrice * incresePrice;
        return incresePrice;
    }

    /// <summary>
    /// 每年股价波动：按波动范围内的随机涨跌幅变化，再乘以波动系数（用后复原）。股价低于基础股价×停业系数时返回false（倒闭）
    /// </summary>
    public bool UpdatePrice()
    {
        currentPrice *= (1 + UnityEngine.Random.Range(F_Min, F_Max)) * F_value;
        F_value = 1;
        return currentPrice >= basePrice * stop_K;
    }
}
