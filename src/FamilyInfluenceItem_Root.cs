/*
 * Wrapper that lets JsonUtility serialize the leaf list as one object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 家族势力所有叶子（存档里以json字符串保存）
/// </summary>
[Serializable]
public class FamilyInfluenceItem_Root
{
    public List<FamilyInfluenceItem_leaf> listAllLeaves;
}
