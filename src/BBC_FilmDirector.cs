using UnityEngine;

/// <summary>
/// 电影导演
/// </summary>
public class BBC_FilmDirector : MonoBehaviour
{
    private DirectorData m_DirectorData;    //当前导演数据

    public DirectorData GetData()
    {
        return m_DirectorData;
    }

    //随机导演的花费
    public long CalcRandomDirectorCost()
    {
        return GameDataController.m_filmingConfigData.randomDirectorCost;
    }
}
