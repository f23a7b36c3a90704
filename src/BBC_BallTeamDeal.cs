/*
 * Drives the shared deal dialog. Init fills the hint text and shows exactly one of the buy, sale
 * and upgrade buttons, and the controller then binds the click of the button that is shown. The
 * upgrade form also handles a "don't ask again" toggle; the controller reads its inverted value
 * through GetIfNeedTip after a confirmed upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BBC_BallTeamDeal : MonoBehaviour
{
    public Text HintText;
    public Button buyButton;
    public Button saleButton;
    public Button upButton;
    public Toggle needTipToggle;
    /// <summary>
    /// True means the next upgrade asks for confirmation; it always holds the inverse of the
    /// toggle's isOn.
    /// </summary>
    private bool ifNeedTip = true;

    private string hint_Str = string.Empty;

    private void Awake()
    {
        // The listener is added in Awake, before any Init, so the toggle reset in the upgrade form
        // already updates ifNeedTip.
        needTipToggle.onValueChanged.AddListener( ChangeNeedTip );
    }

    public void Init( BBC_BallTeam t_BallTeam, DealType type )
    {
        string tmp_Price = string.Empty;
        string tmp_TeamName = string.Empty;
     

        // A DealType other than buy or sale leaves the buttons and the text as they were.
        switch ( type ) {
            case DealType.buy:
                buyButton.gameObject.SetActive( true );
                saleButton.gameObject.SetActive( false );
                upButton.gameObject.SetActive( false );

                tmp_TeamName = t_BallTeam.GetData().teamName;
                if ( t_BallTeam.GetIfHadBuy() ) {
                    // A repurchase shows the same 1.5 times rounded price that the controller
                    // charges. The "0,0" format groups thousands, so 1500 prints as 1,500.
                    tmp_Price = string.Format( "{0:0,0}", System.Convert.ToInt64( t_BallTeam.GetData().buyMoney * 1.5 ) );
                    hint_Str = string.Format( LanguageController.GetText( "tx_code_hasbuyTeam" ), tmp_TeamName, tmp_Price );
                }
                else {
                    tmp_Price = string.Format( "{0:0,0}", t_BallTeam.GetData().buyMoney );
                    hint_Str = string.Format( LanguageController.GetText( "tx_code_FirstbuyTeam" ), tmp_TeamName, tmp_Price );
                }

                HintText.text = hint_Str;

                break;
            case DealType.sale:
                buyButton.gameObject.SetActive( false );
                saleButton.gameObject.SetActive( true );
                upButton.gameObject.SetActive( false );

                tmp_Price = string.Format( "{0:0,0}", t_BallTeam.GetData().buyMoney );
                tmp_TeamName = t_BallTeam.GetData().teamName;
                // The sale text takes the price first and the name second, the reverse of the buy
                // texts, so the localized strings must follow that order.
                hint_Str = string.Format( LanguageController.GetText( "tx_code_saleTeam" ), tmp_Price, tmp_TeamName );

                HintText.text = hint_Str;

                break;
        }
    }

    public void Init( BBC_BallTeam t_BallTeam, TeamStats teamStats,bool needTip )
    {

        buyButton.gameObject.SetActive( false );
        saleButton.gameObject.SetActive( false );
        upButton.gameObject.SetActive( true );
      

        // The upgrade price is shortened to a count and a unit instead of the grouped digits used
        // for buying and selling.
        string tmp_Price = GetStringMoney (t_BallTeam.GetData().upMoney);
        string tmp_Type = string.Empty;

        // When a prompt is wanted the toggle is cleared. Unity's Toggle raises onValueChanged when
        // its value changes, which sets ifNeedTip back to true.
        if ( needTip ) {
            needTipToggle.isOn = !needTip;
        }

        switch ( teamStats ) {
            case TeamStats.coach_data_01:
                tmp_Type = LanguageController.GetText( "tx_code_coach" );
                break;
            case TeamStats.attack_data_02:
                tmp_Type = LanguageController.GetText( "tx_code_attack" );
                break;
            case TeamStats.midfield_data_03:
                tmp_Type = LanguageController.GetText( "tx_code_midfield" );
                break;
            case TeamStats.defense_data_04:
                tmp_Type = LanguageController.GetText( "tx_code_defense" );
                break;
            case TeamStats.environment_data_05:
                tmp_Type = LanguageController.GetText( "tx_code_environment" );
                break;
        }

        hint_Str = string.Format( LanguageController.GetText( "tx_code_upTeam" ), tmp_Price, tmp_Type );
        HintText.text = hint_Str;
    }

    /// <summary>
    /// Turns money into a whole count of the largest unit it reaches, cutting off the rest.
    /// 25,000,000 passes the 10,000,000 check and gives 2 plus the tx_code_unitT text, and 15,000
    /// gives 1 plus tx_code_unitW. Amounts below 10,000 produce an empty string.
    /// </summary>
    private string GetStringMoney ( long money )
    {

        string str_value = string.Empty;
        string str_unit = string.Empty;

        if ( money >= 100000000 ) {
            str_value = (int)(money / 100000000) + ""; 
            str_unit = LanguageController.GetText( "tx_code_unitE" );
        }
        else if ( money >= 10000000 ) {
            str_value = (int)(money / 10000000) + ""; 
            str_unit = LanguageController.GetText( "tx_code_unitT" );
        }
        else if ( money >= 1000000 ) {
            str_value = (int)(money / 1000000) + "";  
            str_unit = LanguageController.GetText( "tx_code_unitM" );
        }
        else if ( money >= 10000 ) {
           
            str_value = (int)(money / 10000) + "";
            str_unit = LanguageController.GetText( "tx_code_unitW" );
        }

        return str_value + str_unit;
    }

    /// <summary>
    /// A ticked toggle means no further prompt, so the stored flag is its opposite.
    /// </summary>
    private void ChangeNeedTip( bool value )
    {
        ifNeedTip = !value;
     
    }

    public bool GetIfNeedTip()
    {
        return ifNeedTip;
    }
}
