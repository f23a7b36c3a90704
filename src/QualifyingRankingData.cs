/*
 * Plain data row for one finishing rank: point change, reward rate (default 1), texts, icon name
 * and two protect values.
 */
using UnityEngine;

public class QualifyingRankingData
{
    public int ID = 0;
    public int rankNum = 0;
    public string comment = string.Empty;
    public string word = string.Empty;
    public int changePoint = 0;
    public float talentPointRewardRate=1;
    public string iconName = string.Empty;
    public int qingtongProtect = 0;
    public int baiyinProtect = 0;
}
