using System.Collections.Generic;

/// <summary>
/// 拍摄完毕的电影数据
/// </summary>
public class FinishFilmingData
{
    public int ID;
    public string name;
    /// <summary>
    /// 投资金额
    /// </summary>
    public long investment_Amount;
    /// <summary>
    /// 导演
    /// </summary>
    public DirectorData director;
    /// <summary>
    /// 预计票房
    /// </summary>
    public long boxOffice;
    /// <summary>
    /// 口碑
    /// </summary>
    public float wordOfMouth;
    /// <summary>
    /// 收入
    /// </summary>
    public long incomes;
    /// <summary>
    /// 口碑评分
    /// </summary>
    public float rating;
    /// <summary>
    /// 电影题材
    /// </summary>
    public List<FilmingType> filmingTypesList = new List<FilmingType>();
    /// <summary>
    /// 演员
    /// </summary>
    public List<ActorData> actorList = new List<ActorData>();
}
