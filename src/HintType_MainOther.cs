/// <summary>
/// 主界面提示类型
/// </summary>
public enum HintType_MainOther
{
    /// <summary>
    /// None is 0, the value of a field never given a type.
    /// </summary>
    None,
    Common,//通用
    TalentNotEnough,//天赋点不足
    DiamondNotEnough,//钻石不足
    BuyDiamond,//购买钻石
    GetTalentPoint,//获得天赋点
    Achievement,//成就
    FereWord//伴侣话语
}
