/// <summary>
/// 挂机点位阶段
/// </summary>
public enum OnHookCheckPoint_State
{
    /// <summary>
    /// None is value 0, the default any unset field holds.
    /// </summary>
    None,
    Waiting,//等待解锁
    Open,//已解锁未进入
    Running,//运行中
    Finished,//已完成
    Restart,//已重置
}
