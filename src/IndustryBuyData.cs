/// <summary>
/// 玩家对一个行业的持股记录，与GameDataController.IndustryDatas一一对应
/// </summary>
public class IndustryBuyData
{
    public IndustryData m_Data;
    //持股数量
    public long total_Count = 0;
    //持股成本
    public long total_Money = 0;
    //平均成本单价
    public float perPrice = 0;
    //剩余冷却年数，为0后才有回报
    public int currentFreezeTime = 0;

    /// <summary>
    /// 从无到有（创立）时开始计算冷却时间
    /// </summary>
    public void RecoedBuyData(long count, double price)
    {
        // The freeze restarts only when holdings go from zero to some, so adding to an existing
        // stake leaves the remaining freeze unchanged.
        if (total_Count == 0)
        {
            currentFreezeTime = m_Data.freezeTime;
        }
        total_Count += count;
        // Cost adds count times price, truncated to long, and perPrice is total cost over total
        // shares: 100 at 10 then 100 at 20 gives 3000/200 = 15.
        total_Money += (long)(count * price);
        perPrice = (float)total_Money / total_Count;
    }

    public void ResetFreezeTime()
    {
        currentFreezeTime = m_Data.freezeTime;
    }

    /// <summary>
    /// 每年：冷却递减，股价变动；股价跌破停业线则公司倒闭，按sale_K回收成本
    /// </summary>
    public void UpdateIndustryData()
    {
        // The freeze counts down only while shares are held.
        if (total_Count > 0 && currentFreezeTime > 0)
        {
            currentFreezeTime--;
        }
        // UpdatePrice returning true means the company survives this year; false falls through to
        // bankruptcy.
        if (m_Data.UpdatePrice())
        {
            return;
        }
        //倒闭
        if (total_Count > 0)
        {
            Player m_Player = GameDataController._instance.m_Player;
            long residual = CloseIndustry();
            m_Player.money += residual;
            GameProcessData.Instance.industyBankruptTimes++;
            GameHintController._instance.ShowIndusCloseHint(m_Data.name, m_Data.sale_K, residual);
            m_Player.RecordCloseCompany(m_Data.name);
        }
        // m_Data.Init is called on the failed industry even when the player held no shares.
        m_Data.Init();
    }

    /// <summary>
    /// 冷却结束后每年回报 = 市值 × 回报率%（行业回报 + 天赋/传家宝 + 金融巨鳄伴侣）
    /// </summary>
    public long CalculateIncome()
    {
        // Gives no income while nothing is held or the freeze is still counting down.
        if (total_Count <= 0 || currentFreezeTime > 0)
        {
            return 0;
        }
        Player m_Player = GameDataController._instance.m_Player;
        float rate = m_Data.income + System.Convert.ToSingle(m_Player.industryRateOfReturn);
        // Only a fere with ID 2008 adds this bonus, and it is cast to
        // Appointment_Ps_FinancialGiant to read it.
        if (m_Player.fere != null && m_Player.fere.ID == 2008)
        {
            rate += (m_Player.fere as Appointment_Ps_FinancialGiant).IndustryIncomeAdding;
        }
        // A market value of 50,000 at rate 8 gives 4,000, truncated to long.
        return (long)(GetTotalIndustryMoney() * rate / 100f);
    }

    public void SaleIndustry(long count)
    {
        total_Count -= count;
        // Selling all or more clears everything, the freeze included; a partial sale lowers cost
        // by the average price, so perPrice stays the same.
        if (total_Count <= 0)
        {
            Clear();
            return;
        }
        total_Money -= (long)(count * perPrice);
    }

    //关闭公司，返回回收金额
    public long CloseIndustry()
    {
        // Recovers the cost basis times sale_K, not the market value: a cost of 10,000 with sale_K
        // 0.3 returns 3,000.
        long residual = (long)(total_Money * m_Data.sale_K);
        Clear();
        return residual;
    }

    //市值
    public long GetTotalIndustryMoney()
    {
        return (long)(total_Count * m_Data.currentPrice);
    }

    private void Clear()
    {
        total_Count = 0;
        total_Money = 0;
        perPrice = 0;
        currentFreezeTime = 0;
    }
}
