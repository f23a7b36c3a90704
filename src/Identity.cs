/// <summary>
/// 开局身份
/// </summary>
public enum Identity
{
    Normal,//普通
    simple,//富二代
    Difficult//白手起家
}
