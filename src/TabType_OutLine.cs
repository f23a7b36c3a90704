/// <summary>
/// 外框页签类型（商店等）
/// </summary>
public enum TabType_OutLine
{
    Talent,
    Diamond,
    HeirloomTreasure
}
