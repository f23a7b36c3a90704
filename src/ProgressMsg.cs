/*
 * Serializable record of one research project's progress values as the server returns them.
 */
using System;

/// <summary>
/// 服务器返回的单个科研项目进度
/// </summary>
[Serializable]
public class ProgressMsg
{
    public int projectId;
    public float progress;//进度(0-100)
    public string researcherName = string.Empty;//研究者
    public int researchCount;//研究累计次数
    public long totalMoney;//累计金额
    public long researchData;//研究当时的时间戳(秒)
}
