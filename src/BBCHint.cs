/// <summary>
/// BBC提示类型
/// </summary>
public enum BBCHint
{
    BBC_Normal,//普通收益提示
    BBC_ShowAnimation,//解锁BBC动画
    BBC_CoalMineClose//煤矿关闭
}
