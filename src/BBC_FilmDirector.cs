/*
 * Holds the director signed for the film being prepared and picks one at random by quality. Its
 * cost comes from the filming config.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 电影导演
/// </summary>
public class BBC_FilmDirector : MonoBehaviour
{
    /// <summary>
    /// StartFilmingEvent checks GetData for null to see whether a director is signed.
    /// </summary>
    private DirectorData m_DirectorData;    //当前导演数据  null则未签约

    public DirectorData GetData()
    {
        return m_DirectorData;
    }

    //新电影筹备时清空导演
    public void ResetData()
    {
        m_DirectorData = null;
    }

    //随机导演的花费
    public long CalcRandomDirectorCost()
    {
        return GameDataController.m_filmingConfigData.randomDirectorCost;
    }

    //随机签约一位该品质的导演  没有该品质的导演时从所有导演中随机
    public DirectorData RandomDirector(string quality)
    {
        List<DirectorData> list = new List<DirectorData>();
        foreach (DirectorData data in GameDataController.m_directorsData.Values)
        {
            if (data.quality == quality)
            {
                list.Add(data);
            }
        }
        // A quality with no directors falls back to the whole director list.
        if (list.Count == 0)
        {
            list.AddRange(GameDataController.m_directorsData.Values);
        }
        // The pick replaces any earlier director, so signing again swaps the director instead of
        // adding one.
        m_DirectorData = list[Random.Range(0, list.Count)];
        return m_DirectorData;
    }
}
