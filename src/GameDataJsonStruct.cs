/*
 * Serializable data holders: a ranking list of players with rank, name and savings, four per-tier
 * counters with a method that zeros them, and a list wrapper for solo addition items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//add new json struct,小游戏特有


//特产排行榜
[Serializable]
public class RanklistJsonData
{
    public List<RanklistPlayer> listRanklistPlayer;
}

[Serializable]
public class RanklistPlayer
{
    public int rankNo;//排行位置
    public string name;//昵称
    public long money;//个人存款
}

//hook次数管理
[Serializable]
public class OnHookManagerState
{ //Sheet4
    public int Ordinary;//普通奖
    public int Millionaire;//百万奖
    public int Multimillionaire;//千万奖
    public int Billionaire;//亿万奖

    /// <summary>
    /// Sets all four tier counters back to zero and touches nothing else.
    /// </summary>
    public void ResetData()
    {
        Ordinary = 0;
        Millionaire = 0;
        Multimillionaire = 0;
        Billionaire = 0;
    }
}

[Serializable]
public class OnHookSoloItemDataState
{ //Sheet4
    public List<OnHookSoloAdditionItemData> listData = new List<OnHookSoloAdditionItemData>();
}
