/*
 * Keeps a heat rank per film genre. Init gives the genres a random permutation of ranks 1 to N;
 * UpdateFilmHeatNextYear saves the current ranks in FilmHeatDicLastYear, nudges each by up to
 * BoxOfficeFloat either way and re-ranks them 1 to N by the new values, so Init must run before
 * the first update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 电影热度表
/// </summary>
public class FilmHeatData
{
    public Dictionary<FilmingType, float> FilmHeatDic = new Dictionary<FilmingType, float>();
    public Dictionary<FilmingType, float> FilmHeatDicLastYear = new Dictionary<FilmingType, float>();

    public FilmHeatData()
    { }

    public void Init()
    {
        FilmHeatDic.Clear();
        FilmingType filmType = FilmingType.Action;//随意选取电影类型
        // Relies on FilmingType values running from 0 to count - 1, since genres are built by
        // casting the loop index.
        int count = System.Enum.GetNames(filmType.GetType()).Length; //求出出电影类型数量
        // Ordering by fresh GUIDs shuffles 1 to count into a random permutation.
        int[] numArray = Enumerable.Range(1, count)
            .OrderBy(t => Guid.NewGuid()).Take(count).ToArray();//以GUID方式开始排序，随机获取1-count个电影热度

        for (int i = 0; i < count; i++)
        {
            FilmHeatDic.Add((FilmingType)i, numArray[i]);
        }
        // Rebuilds the dictionary with entries inserted from lowest to highest value.
        FilmHeatDic = FilmHeatDic.OrderBy(objDic => objDic.Value).ToDictionary(pair => pair.Key, pair => pair.Value);
    }
    public void UpdateFilmHeatNextYear()
    {
        FilmHeatDicLastYear.Clear();
        foreach (var item in FilmHeatDic)//将去年的数据保存，并在更新后返回
        {
            FilmHeatDicLastYear.Add(item.Key, item.Value);
        }
        FilmingType filmType = FilmingType.Action;//随意选取电影类型
        int count = System.Enum.GetNames(filmType.GetType()).Length;//求出出电影类型数量
        for (int i = 0; i < count; i++)//遍历每一项电影，并进行随机增减
        {
            try
            {
                if (FilmHeatDic.TryGetValue((FilmingType)i, out float value))   //获取一个key对应的值
                {
                    float v = value + UnityEngine.Random.Range(-1f, 1f) * GameDataController.m_filmingConfigData.BoxOfficeFloat;//随机数是BoxOfficeFloat
                    FilmHeatDic[(FilmingType)i] = v;//修改value值
                }
                else
                {
                    // A missing genre is logged and rethrown, ending the update partway.
                    throw new Exception("FilmHeatDic字典Key不存在");//key不存在抛异常
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                throw;
            }
        }

        FilmHeatDic = FilmHeatDic.OrderBy(objDic => objDic.Value).ToDictionary(pair => pair.Key, pair => pair.Value);//以value值重新排序
        List<FilmingType> filmingTypes = new List<FilmingType>(FilmHeatDic.Keys);//重新放入key值
        // The lowest value gets rank 1: Comedy -1, Action 3.2 and Drama 7 become 1, 2 and 3.
        for (int i = 0; i < filmingTypes.Count; i++)
        {
            FilmHeatDic[filmingTypes[i]] = i + 1;//根据key将value一一对应 并按顺序重新存放
        }
    }
}
