/// <summary>
/// 同学聚会比较类型
/// </summary>
public enum ClassmatesReunionSort
{
    /// <summary>
    /// None, and any value not listed, falls to the default branch with rank 100.
    /// </summary>
    None,
    TotalMoney,//1001
    Health,//1002
    Reputation,//1003
    House,//1004
    Car//1005
}
