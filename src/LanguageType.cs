/// <summary>
/// 语言类型
/// </summary>
public enum LanguageType
{
    ChineseSimplified,//简体中文
    ChineseTraditional,//繁体中文
    /// <summary>
    /// Shares value 0 with ChineseSimplified, so the two compare equal.
    /// </summary>
    SimpleChinese = ChineseSimplified//简体中文（开始界面用的名字）
}
