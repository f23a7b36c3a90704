/// <summary>
/// 演员操作：随机演员、创建演员
/// </summary>
public enum ActorOperating
{
    Random,
    Create
}
