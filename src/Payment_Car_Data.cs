/// <summary>
/// 汽车数据
/// </summary>
public class Payment_Car_Data
{
    public string name;
    /// <summary>
    /// Base price. Payment_Car multiplies it by the discount factor before charging.
    /// </summary>
    public long money;
    public int reputarion;//名声
    public int health;//健康
    public int ranking;//排名
    /// <summary>
    /// When false, the button is still created but deactivated.
    /// </summary>
    public bool tag_show = true;
    public int childRollProperty;//孩子爆出特质概率提升
    public int dateSucceeRate;//约会成功率
    public int ID;
    public string iconName;
}
