/// <summary>
/// 运行平台
/// </summary>
public enum PlatForm
{
    None,
    Android,
    iOS,
    D_Windows
}
