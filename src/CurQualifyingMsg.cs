/*
 * Serializable save record of the current tier, sub-level and points, which starts at Qingtong
 * Level3.
 */
using System;

/// <summary>
/// 当前血脉段位（存档），默认从青铜三开始
/// </summary>
[Serializable]
public class CurQualifyingMsg
{
    public Qualifying_BigLevel bigLv = Qualifying_BigLevel.Qingtong;
    public Qualifying_SmallLevel smallLv = Qualifying_SmallLevel.Level3;
    public int curIntegral;//当前积分
}
