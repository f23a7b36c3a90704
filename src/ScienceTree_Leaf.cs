using System;

/// <summary>
/// 天赋树叶子等级（存档）
/// </summary>
[Serializable]
public class ScienceTree_Leaf
{
    public int leafID;
    public int curLevel;
}
