/*
 * Shows one localized message in the shared tip panel. The message is picked by TipType or, for
 * upgrade results, built from the stat name and its before and after values. Callers switch the
 * panel on; this class only sets its text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BBC_BallTeamTip : MonoBehaviour
{
    public Text HintText;

    private string hint_Str = string.Empty;

    public void Init( TipType type )
    {
        // A TipType that has no case here leaves the previous text in place.
        switch ( type ) {
            case TipType.NotEnoughMoney:
                hint_Str = LanguageController.GetText( "tx_code_NotEnoughMoney_tip" );
                HintText.text = hint_Str;
                break;
            case TipType.OnlyOne:
                hint_Str = LanguageController.GetText( "tx_code_OnlyOne_tip" );
                HintText.text = hint_Str;
                break;
            case TipType.DontHave:
                hint_Str = LanguageController.GetText( "tx_code_DontHave_tip" );
                HintText.text = hint_Str;
                break;
            case TipType.UpSucceed:
                hint_Str = LanguageController.GetText( "tx_code_UpSucceed_tip" );
                HintText.text = hint_Str;
                break;
            case TipType.ContinuousUpgradeFailed:
                hint_Str = LanguageController.GetText( "tx_code_ContinuousUpgradeFailed_tip" );
                HintText.text = hint_Str;
                break;
        }
    }

    /// <summary>
    /// The type argument is not read; this form always uses the tx_code_UpSucceed format and fills
    /// in the stat name, source_K and current_K as places 0, 1 and 2. A stat outside the five cases
    /// leaves the name empty.
    /// </summary>
    public void Init( TipType type, TeamStats stats, float source_K = 0.0f, float current_K = 0.0f )
    {
        string str_Type = string.Empty;
        switch ( stats ) {
            case TeamStats.coach_data_01:
                str_Type = LanguageController.GetText( "tx_code_coach" );
                break;
            case TeamStats.attack_data_02:
                str_Type = LanguageController.GetText( "tx_code_attack" );
                break;
            case TeamStats.midfield_data_03:
                str_Type = LanguageController.GetText( "tx_code_midfield" );
                break;
            case TeamStats.defense_data_04:
                str_Type = LanguageController.GetText( "tx_code_defense" );
                break;
            case TeamStats.environment_data_05:
                str_Type = LanguageController.GetText( "tx_code_environment" );
                break;
        }

        hint_Str = string.Format( LanguageController.GetText( "tx_code_UpSucceed" ), str_Type,source_K,current_K);
        HintText.text = hint_Str;
    }
}
