/// <summary>
/// 电影配置数据
/// </summary>
public class FilmingConfigData
{
    public float totalBoxOffice_min;
    public float totalBoxOffice_max;
    public long totalBoxOffice;
    public long randomDirectorCost;
    public long randomActorCost;
    public float renownNum;
    public float incomesNum;
    public int createActorCost;
    /// <summary>
    /// Always holds five entries, all 0 until set.
    /// </summary>
    public long[] Investment_Amount_Array = new long[5];

    public int directK1;
    public int directB1;

    public int actorK2;
    public float actorB2;
    public float actorN2;

    public float matker_MatchK4;
    public int matker_MatchB4;
    public float matker_MatchN4;

    public float market_modulusK5;
    public float market_modulusN5;

    public float investN6;

    /// <summary>
    /// FilmHeatData adds a roll in [-1, 1] times this to each genre's heat every year, so 5 means
    /// up to ±5 before re-ranking.
    /// </summary>
    public int BoxOfficeFloat = 5;//电影热度浮动值
}
