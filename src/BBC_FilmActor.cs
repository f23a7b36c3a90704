/*
 * Gives actor costs from the filming config and picks a random actor that the current film has not
 * yet used.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 电影演员
/// </summary>
public class BBC_FilmActor : MonoBehaviour
{
    //随机演员的花费
    public long CalcRandomActorCost()
    {
        return GameDataController.m_filmingConfigData.randomActorCost;
    }

    //签约新演员的花费
    public long CalcCreateActorCost()
    {
        return GameDataController.m_filmingConfigData.createActorCost;
    }

    /// <summary>
    /// 从还没选用的演员中随机一位：quality不为空时只在该品质中随机（没有则不限品质），签约新演员不看品质
    /// 都已选用时返回null
    /// </summary>
    public ActorData RandomActor(string quality, List<ActorData> usedActors)
    {
        List<ActorData> all = new List<ActorData>();
        List<ActorData> list = new List<ActorData>();
        foreach (ActorData data in GameDataController.m_actorsData.Values)
        {
            // Chosen actors are left out of both lists, so one film never gets the same actor
            // twice.
            if (usedActors.Contains(data))
            {
                continue;
            }
            all.Add(data);
            if (data.quality == quality)
            {
                list.Add(data);
            }
        }
        // Example: three unused actors, none of the requested quality, means the pick falls back
        // to all three.
        if (list.Count == 0)
        {
            list = all;
        }
        if (list.Count == 0)
        {
            // Null means every actor is taken; BBC_FilmingOperating.AddActor then ignores the
            // result.
            return null;
        }
        return list[Random.Range(0, list.Count)];
    }
}
