/// <summary>
/// 名声事件触发概率
/// </summary>
public class TriggerReputationEventRate
{
    public int ID;
    public int reputation;
    public int rate;
}
