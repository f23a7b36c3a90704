/*
 * Holds one big level's table data: its enum value, name, owned small levels, lowest point, icon
 * and four background names. GetSamllLv scans listSmallLevel in order and returns the first entry
 * whose smallLevel matches, or null when none does.
 */
using System.Collections.Generic;
using UnityEngine;

public class QualifyingBigLevel
{
    public Qualifying_BigLevel bigLevel = Qualifying_BigLevel.Qingtong;
    public string Name = string.Empty;
    public List<QualifyingSmallLevel> listSmallLevel = new List<QualifyingSmallLevel>();
    public int lowestPoint = 0;
    public string iconName = string.Empty;
    public string bgNameLU = string.Empty;
    public string bgNameLD = string.Empty;
    public string bgNameRU = string.Empty;
    public string bgNameRD = string.Empty;
    public string msgTitleTableName = string.Empty;
    public QualifyingSmallLevel GetSamllLv(Qualifying_SmallLevel lv)
    {
        QualifyingSmallLevel smallLv = null;
        foreach (QualifyingSmallLevel tempSmallLv in listSmallLevel)
        {
            if (tempSmallLv.smallLevel == lv)
            {
                smallLv = tempSmallLv;
                break;
            }
        }
        return smallLv;
    }
}
