/// <summary>
/// 局内其他提示类型
/// </summary>
public enum HintType_GameOther
{
    None,
    Common//通用
}
