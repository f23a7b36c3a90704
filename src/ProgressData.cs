/*
 * Wraps the list of per-project progress entries returned by the server.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 服务器返回的科研进度(type: selectProgress)
/// </summary>
[Serializable]
public class ProgressData
{
    public List<ProgressMsg> projectList = new List<ProgressMsg>();
}
