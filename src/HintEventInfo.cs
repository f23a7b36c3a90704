/// <summary>
/// 提示类型
/// </summary>
public enum HintType_Other
{
    /// <summary>
    /// 子女学习或工作
    /// </summary>
    StudyOrWork,
    /// <summary>
    /// 通用
    /// </summary>
    Common,
    /// <summary>
    /// 宝物技能提示
    /// </summary>
    TreasureSkill,
    /// <summary>
    /// StudyOrWork is the zero value, so an Event whose type is never set defaults to it.
    /// Reordering the members changes that default.
    /// </summary>
    TreasureSkill_IdleAbout,//伏羲琴
    TreasureSkill_RagingStorm,//铙钹
    ArtisticYoungPeopleSkill//满腹经纶年轻人技能
}
/// <summary>
/// 事件信息
/// </summary>
public class Event
{
    /// <summary>
    /// 消息内容
    /// </summary>
    public string text;
    /// <summary>
    /// 是否为GoodEvent
    /// </summary>
    public bool isGoodEvent;
    /// <summary>
    /// 是否播放提示音效
    /// </summary>
    public bool ifPlaySound;
    /// <summary>
    /// BBC提示类型
    /// </summary>
    public BBCHint hint_type;
    /// <summary>
    /// 提示类型
    /// </summary>
    public HintType_Other type;
    /// <summary>
    /// Only ShowStartChallengeEventHint sets this flag.
    /// </summary>
    public bool tag_showChallengeBtn = false;

    /// <summary>
    /// When true, the text goes to the child school-or-work panel instead of hint_UI.
    /// </summary>
    public bool tag_showChildSchoolOrWorkHint;
}
