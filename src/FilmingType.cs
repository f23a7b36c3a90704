/// <summary>
/// 电影类型，数值与电影名表的行顺序一致（第i行是 (FilmingType)(i-1)）
/// </summary>
public enum FilmingType
{
    Action,//动作
    Comedy,//喜剧
    Romance,//爱情
    Suspense,//悬疑
    Science,//科幻
    Plot,//剧情
    Terror,//恐怖
    MartialArts,//武侠
    Erotic,//情色
    War,//战争
    History,//历史
    /// <summary>
    /// Fantasy is value 11, so the name table needs rows 1 through 12.
    /// </summary>
    Fantasy//奇幻
}
