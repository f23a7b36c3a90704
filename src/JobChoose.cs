/*
 * Groups job records into six lists, one per personality category; the lists start empty and
 * nothing here decides which list a job joins.
 */
using System.Collections.Generic;

/// <summary>
/// 按性格倾向分类的工作
/// </summary>
public class JobChoose
{
    public List<JobData> investigativeJobs = new List<JobData>();
    public List<JobData> artisticJobs = new List<JobData>();
    public List<JobData> socialJobs = new List<JobData>();
    public List<JobData> enterprisingJobs = new List<JobData>();
    public List<JobData> conventionalJobs = new List<JobData>();
    public List<JobData> realisticJobs = new List<JobData>();
}
