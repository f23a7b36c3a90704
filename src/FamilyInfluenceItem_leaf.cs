using System;

/// <summary>
/// 家族势力叶子等级（存档）
/// </summary>
[Serializable]
public class FamilyInfluenceItem_leaf
{
    public int leafID;
    public int curLevel;
}
