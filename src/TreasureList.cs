/*
 * Serializable wrapper so the owned heirlooms save as one JSON object, starting as an empty list
 * rather than null.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 拥有的传家宝（存档）
/// </summary>
[Serializable]
public class TreasureList
{
    public List<HeirloomTreasureData> listTreasureState = new List<HeirloomTreasureData>();
}
