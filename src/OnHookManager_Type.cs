/// <summary>
/// 经理人类型(None为空位)
/// </summary>
public enum OnHookManager_Type
{
    /// <summary>
    /// Value 0, so an unassigned field already reads as an empty slot.
    /// </summary>
    None,
    Ordinary,//普通
    Millionaire,//百万
    Multimillionaire,//千万
    Billionaire,//亿万
}
