/// <summary>
/// 成长培养数据
/// </summary>
public class GrowUpData
{
    public int ID;
    public string name;
    public int investigative;
    public int artistic;
    public int social;
    public int enterprising;
    public int conventional;
    public int realistic;
    public int min;
    public int max;
    /// <summary>
    /// cost is a long, unlike the int fields, so it can hold values beyond int range.
    /// </summary>
    public long cost;
}
