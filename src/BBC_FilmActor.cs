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
}
