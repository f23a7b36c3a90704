/// <summary>
/// 血脉小段位
/// </summary>
public enum Qualifying_SmallLevel
{
    None,
    Infinite,//无限 0
    Level1,
    Level2,
    Level3,
    Level4,
    Level5
}
