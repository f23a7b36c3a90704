/// <summary>
/// 接收服务器消息(在NetManager中按消息名注册)
/// </summary>
public interface IRecieveFromServer
{
    void OnRecieve(string funcbody);
}
