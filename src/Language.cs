/// <summary>
/// 存档里的语言标记（按名字存成字符串 "ch_sp"/"ch_td"）
/// </summary>
public enum Language
{
    ch_sp,//简体
    ch_td//繁体
}
