/*
 * Holds one research entry's fixed details and its display state. Both UpdateData overloads copy
 * progress, researcher, count, total money and timestamp from their source, then format the
 * timestamp as a localized date through GetDateTime.
 */
using System;
using UnityEngine;

public class Research_Data
{
    public int ID;
    public string name = string.Empty;
    public long money;
    public int reputarion;
    public int health;
    public int serverID;
    public Sprite spBtnBG;
    public string spritePath = string.Empty;
    public string describe = string.Empty;

    public float progress;//进度(仅作临时展示) 地图额外使用逻辑
    public string researcherName = "无";//研究该研究的NPC(仅作临时展示)
    public int researchCount;//研究累计次数
    public long totalMoney;//累计金额
    public long researchData;//研究当时的时间戳
    public string researchData_str = String.Empty;//研究当时的时间戳（string）

    public Research_Data()
    {
        // Replaces the hard-coded default researcher with the localized tx_code_none text.
        researcherName = LanguageController.GetText("tx_code_none");
    }

    /// <summary>
    /// Copies the fixed details and progress; researcher counters, money total and timestamp are
    /// not copied and keep their defaults.
    /// </summary>
    public Research_Data(Research_Data t_ResearchData)
    {
        researcherName = LanguageController.GetText("tx_code_none");
        ID = t_ResearchData.ID;
        name = t_ResearchData.name;
        money = t_ResearchData.money;
        reputarion = t_ResearchData.reputarion;
        health = t_ResearchData.health;
        serverID = t_ResearchData.serverID;
        spritePath = t_ResearchData.spritePath;
        spBtnBG = t_ResearchData.spBtnBG;

        progress = t_ResearchData.progress;
        describe = t_ResearchData.describe;
    }

    /// <summary>
    /// NPC开始研究时调用
    /// </summary>
    /// <param name="t_ProgressMsg"></param>
    public void UpdateData(ProgressMsg t_ProgressMsg)
    {
        progress = t_ProgressMsg.progress;
        researcherName = t_ProgressMsg.researcherName;
        researchCount = t_ProgressMsg.researchCount;
        totalMoney = t_ProgressMsg.totalMoney;
        researchData = t_ProgressMsg.researchData;
        researchData_str = GetDateTime(researchData);
    }

    /// <summary>
    /// NPC暂停研究时调用
    /// </summary>
    /// <param name="t_ResearchData"></param>
    public void UpdateData(ResearchData t_ResearchData)
    {
        progress = t_ResearchData.progress;
        researcherName = t_ResearchData.researcherName;
        researchCount = t_ResearchData.researchCount;
        totalMoney = t_ResearchData.totalMoney;
        researchData = t_ResearchData.researchData;
        researchData_str = GetDateTime(researchData);
    }

    private string GetDateTime(long timeStamp)
    {
        // TimeZone.CurrentTimeZone.ToLocalTime shifts the Unix epoch into local time so results
        // read as local dates.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));  //当地时区
        // The timestamp is taken as seconds at 10,000,000 ticks each, so 86,400 lands one day
        // after the epoch; only year, month and day reach the format.
        long lTime = timeStamp * 10000000;
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime targetDt = dtStart.Add(toNow);
        return string.Format(LanguageController.GetText("tx_code_ResearchDateTime"), targetDt.Year, targetDt.Month, targetDt.Day);
    }
}
