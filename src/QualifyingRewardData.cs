/// <summary>
/// 血脉结算掉落：赛季结束后从该段位落到的段位
/// </summary>
public class QualifyingRewardData
{
    public int ID;
    public int targetLvID;
}
