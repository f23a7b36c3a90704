/*
 * Owns the film type heat data and shows each type's value in the child of tfHeat at that type's
 * enum index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 电影类型热度
/// </summary>
public class BBC_FilmingHeatController : MonoBehaviour
{
    public FilmHeatData filmHeatData;
    public Transform tfHeat;     //热度排名的父物体，子物体顺序同电影类型

    public void Init()
    {
        filmHeatData = new FilmHeatData();
        filmHeatData.Init();
        UpdateNextYearUI();
    }

    //更新电影类型热度排名显示
    public void UpdateNextYearUI()
    {
        foreach (KeyValuePair<FilmingType, float> item in filmHeatData.FilmHeatDic)
        {
            // The enum value serves as the child index, so the children must follow FilmingType
            // order.
            tfHeat.GetChild((int)item.Key).GetComponent<Text>().text = item.Value.ToString();
        }
    }

    //电影类型热度系数值更新
    public void UpdateFilmHeatNextYear()
    {
        // Only the data changes here; UpdateNextYearUI must run afterwards to show it.
        filmHeatData.UpdateFilmHeatNextYear();
    }
}
