/// <summary>
/// 名声事件
/// </summary>
public class ReputationEvent
{
    public int ID;
    public int reputation;
    public int money;
    public string words;
}
