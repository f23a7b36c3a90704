/// <summary>
/// 产业升级步骤类型
/// </summary>
public enum OnHookUpgradeSteppint_Type
{
    None,
    One,//x1
    Ten,//x10
    Hundred,//x100
    Max,//x Max
}
