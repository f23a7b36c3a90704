/// <summary>
/// 产业状态
/// </summary>
public enum IndustryState
{
    lock_t,//未创立
    Start,//创立
    open,//已开放
    Minor//小股东
}
