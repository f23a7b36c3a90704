/// <summary>
/// 传家宝属性品级：铜、银、金
/// </summary>
public enum HeirloomPropertyLevel
{
    Copper,
    Silver,
    Gold
}
