/// <summary>
/// 血脉大段位
/// </summary>
public enum Qualifying_BigLevel
{
    /// <summary>
    /// Zero value, so a default-initialised field holds None.
    /// </summary>
    None,
    Qingtong,//青铜 1
    Baiyin,//白银 2
    Huangjin,//黄金 3
    Bojin,//铂金 4
    Zuanshi,//钻石 5
    Zongshi,//宗师 6
    Wangzhe//王者 7
}
