/*
 * Fields filled from a research reply from the server; marked serializable so a JSON reader can
 * populate them.
 */
using System;

/// <summary>
/// 服务器返回的研究结果(type: research)
/// </summary>
[Serializable]
public class ResearchData
{
    public int projectId;
    public int state;//-1失败 0已完成 1成功
    public float progress;//进度(0-100)
    public string researcherName = string.Empty;
    public int researchCount;
    public long totalMoney;
    public long researchData;
}
