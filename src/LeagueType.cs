/// <summary>
/// 球队联赛
/// </summary>
public enum LeagueType
{
    CSL,//中超
    EPL,//英超
    Seria,//意甲
    Bundesliga,//德甲
    Spanish,//西甲
    Marseille//法甲
}
