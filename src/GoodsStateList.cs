/*
 * Wrapper that lets JsonUtility serialize all item states as one object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 所有物品状态（存档里以json字符串保存）
/// </summary>
[Serializable]
public class GoodsStateList
{
    public List<GoodsState> listGoodsState;
}
