/// <summary>
/// 挂机关卡
/// </summary>
public enum OnHookCheckPoint_Type
{
    /// <summary>
    /// None is value 0, so CheckPointN has value N, e.g. CheckPoint11 is 11.
    /// </summary>
    None,
    CheckPoint1,
    CheckPoint2,
    CheckPoint3,
    CheckPoint4,
    CheckPoint5,
    CheckPoint6,
    CheckPoint7,
    CheckPoint8,
    CheckPoint9,
    CheckPoint10,
    CheckPoint11
}
