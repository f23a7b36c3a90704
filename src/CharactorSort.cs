/// <summary>
/// 性格倾向
/// </summary>
public enum CharactorSort
{
    /// <summary>
    /// The order after None matches the array order that GetMainSort uses with Artistic + i.
    /// </summary>
    None,
    Investigative,//调查
    Artistic,//艺术
    Social,//社会
    Enterprising,//企业家
    Conventional,//传统
    Realistic//实际
}
