/// <summary>
/// Table row for one property kind: copper, silver and gold min and max, display affixes, weights,
/// coefficient and type.
/// </summary>
public class HeirloomPropertyData
{
    public int ID;
    public string introduction;
    public int copperMin;
    public int copperMax;
    public int silverMin;
    public int silverMax;
    public int goldMin;
    public int goldMax;
    public string prefix;
    public string suffix;
    public int weight;
    public int rate;
    public double coefficient;
    public HeirloomPropertyType type;
}
