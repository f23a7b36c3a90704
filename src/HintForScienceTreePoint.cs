/*
 * Popup for talent points earned: SetMsg parses the text into curPoint and shows both buttons, and
 * SetMsgAfterShare shows the doubled figure and hides the double button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算获得天赋点的提示，可看视频或分享翻倍
/// </summary>
public class HintForScienceTreePoint : MonoBehaviour
{
    public Text txPoint;
    public GameObject objBtnDouble;
    public GameObject objBtnOk;

    /// <summary>
    /// 本次获得的天赋点（翻倍时再加一次）
    /// </summary>
    [HideInInspector]
    public long curPoint;

    public void SetMsg(string text)
    {
        // text must be a plain integer string, because Convert.ToInt64 throws FormatException on
        // anything else, such as grouped digits like 1,200.
        curPoint = Convert.ToInt64(text);
        txPoint.text = text;
        objBtnDouble.SetActive(true);
        objBtnOk.SetActive(true);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 翻倍奖励已发放：显示翻倍后的点数，不能再翻倍
    /// </summary>
    public void SetMsgAfterShare()
    {
        txPoint.text = (curPoint * 2).ToString();
        objBtnDouble.SetActive(false);
        objBtnOk.SetActive(true);
    }

    public void Close()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
        GameHintController._instance.ShowHintText();
    }
}
