/*
 * Carries one hint's text, category, good-or-bad and sound flags, challenge-button flag, and extra
 * routing types.
 */
using UnityEngine;

public class HintEvent
{
    public string text;
    public BBCHint hint_type;
    public bool isGoodEvent = true;
    public bool ifPlaySound = true;
    public bool tag_showChallengeBtn;
    public HintType_GameOther type_gameOther;
    public HintType_MainOther type_mainOther;
    //用于记录bbs跳转场景(暂时只用于解锁新物品使用)
    public string OtherMsg = string.Empty;
}
