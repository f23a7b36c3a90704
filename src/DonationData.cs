using System;

/// <summary>
/// 服务器返回的贡献率最高者(type: donation)
/// </summary>
[Serializable]
public class DonationData
{
    public string name = string.Empty;//贡献最高的玩家
    public long money;//贡献金额
}
