/*
 * Serializable save entry that pairs an item ID with its sellable and unlocked flags.
 */
using System;

/// <summary>
/// 物品状态（存档）
/// </summary>
[Serializable]
public class GoodsState
{
    public int leafID;//物品ID
    public bool tag_sell;//可出售
    public bool tag_unlock;//已解锁
}
