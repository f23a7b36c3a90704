/*
 * Wraps the leaf list in a class so the whole list can be stored as one JSON object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 天赋树所有叶子（存档里以json字符串保存）
/// </summary>
[Serializable]
public class ScienceTree_LeafRoot
{
    public List<ScienceTree_Leaf> listAllLeaves;
}
