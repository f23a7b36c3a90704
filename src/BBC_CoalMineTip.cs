/*
 * Shows a one-line localized tip in HintText for a mine action, swapping the coal texts for
 * petroleum ones when the player's tag_turnCoalToPetroleum flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TipType
{
    Cocal_HasBuy,
    NotEnoughMoney,
    DontHave, OnlyOne, UpSucceed, ContinuousUpgradeFailed
}

public class BBC_CoalMineTip : MonoBehaviour
{
    public Text HintText;

    private string hint_Str = string.Empty;

    /// <summary>
    /// Only Cocal_HasBuy, NotEnoughMoney and DontHave set text; OnlyOne, UpSucceed and
    /// ContinuousUpgradeFailed reach the default branch and leave HintText unchanged.
    /// </summary>
    public void Init(TipType type)
    {
        switch (type)
        {
            case TipType.Cocal_HasBuy:
                string text_str = "tx_code_Cocal_HasBuy_tip";
                if (GameDataController._instance.m_Player.tag_turnCoalToPetroleum)
                {
                    text_str = "tx_code_Petroleum_HasBuy_tip";
                }

                hint_Str = LanguageController.GetText(text_str);
                HintText.text = hint_Str;
                break;
            case TipType.NotEnoughMoney:
                // NotEnoughMoney uses one key whatever the coal-to-petroleum flag says.
                hint_Str = LanguageController.GetText("tx_code_NotEnoughMoney_tip");
                HintText.text = hint_Str;
                break;
            case TipType.DontHave:
                string temp_text_str = "tx_code_DontHaveMine_tip";
                if (GameDataController._instance.m_Player.tag_turnCoalToPetroleum)
                {
                    temp_text_str = "tx_code_DontHavePetroleum_tip";
                }

                hint_Str = LanguageController.GetText(temp_text_str);
                HintText.text = hint_Str;
                break;
            default:
                break;
        }
    }
}
