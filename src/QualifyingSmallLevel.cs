/// <summary>
/// 血脉小段位
/// </summary>
public class QualifyingSmallLevel
{
    public int ID;
    public QualifyingBigLevel fatherLevel;//所属大段位
    public string Name;
    public Qualifying_SmallLevel smallLevel;
    public int ProgressPoint;//升级所需积分
    /// <summary>
    /// Compared between the former and new level by the settlement message; a higher value is
    /// treated as a promotion.
    /// </summary>
    public int selfLevelPoint;
    /// <summary>
    /// Key into the qualifying icon dictionary for the small-rank image.
    /// </summary>
    public string iconName;
    public string sharePicName;

    public QualifyingSmallLevel formerLv;//上一级
    public QualifyingSmallLevel nextLv;//下一级
}
