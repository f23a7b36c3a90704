/*
 * Sets the popup text to the localized string for the given tip type. Only the not-enough-money
 * type writes text; any other type leaves the previous text as it was.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拍电影的提示弹窗
/// </summary>
public class BBC_FilmingTip : MonoBehaviour
{
    public Text HintText;

    private string hint_Str = string.Empty;

    public void Init(TipType type)
    {
        switch (type)
        {
            case TipType.NotEnoughMoney:
                hint_Str = LanguageController.GetText("tx_code_NotEnoughMoney_tip");
                HintText.text = hint_Str;
                break;
            default:
                break;
        }
    }
}
