/// <summary>
/// 娱乐消费数据
/// </summary>
public class Payment_Recreation_Data
{
    public string name;
    /// <summary>
    /// Base price. Payment_Recreation multiplies it by its own discount.
    /// </summary>
    public long money;
    public int reputarion;//名声
    public int health;//健康
}
