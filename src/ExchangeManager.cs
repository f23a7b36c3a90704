/// <summary>
/// 交流信息（关于界面的文字，由版本信息下载）
/// </summary>
public class ExchangeManager
{
    public static string strAbout = string.Empty;
}
