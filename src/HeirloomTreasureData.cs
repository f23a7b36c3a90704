/*
 * Serializable treasure record whose owned copies are saved; listProperty holds its properties,
 * and GetGoldCount counts how many of them are at Gold level.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 传家宝数据（存档里保存的是拥有的传家宝）
/// </summary>
[Serializable]
public class HeirloomTreasureData
{
    public int ID;
    public string name;
    public int cost;
    public string skillName;
    public string skillMsg;
    public string introduction;
    public string iconName;
    public string iconName_HighestLv;//属性全金时的图标
    public bool tag_qualifyinReward;//血脉奖励
    public bool tag_chose;//是否选中

    public List<HeirloomCurProperty> listProperty = new List<HeirloomCurProperty>();

    /// <summary>
    /// NonSerialized keeps the UI item reference out of the saved JSON.
    /// </summary>
    [NonSerialized]
    public HeirloomShowItem m_HeirloomShowItem;

    /// <summary>
    /// 金色属性的数量
    /// </summary>
    public int GetGoldCount()
    {
        // Returns 0 when the property list is empty.
        int count = 0;
        foreach (HeirloomCurProperty item in listProperty)
        {
            if (item.level == HeirloomPropertyLevel.Gold)
            {
                count++;
            }
        }
        return count;
    }
}
