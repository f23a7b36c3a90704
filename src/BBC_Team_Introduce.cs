/*
 * Handles the upgrade-mode switch on a team's introduce panel. Each click flips the team's
 * continuous-upgrade flag and repaints the label and all five upgrade button backgrounds to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class BBC_Team_Introduce : MonoBehaviour {

    public Text txUpgrade;

    /// <summary>
    /// Hidden from the Inspector, so it must be set from code before ChangeUpgradeMode or UpdateUI
    /// runs.
    /// </summary>
    [HideInInspector]
    public BBC_BallTeam m_BBC_BallTeam;

    public GameObject objBtnModeChange;
    public Sprite spUpgradeDefault;
    public Sprite spUpgradeContinously;

    public Image bgUpgrade1;
    public Image bgUpgrade2;
    public Image bgUpgrade3;
    public Image bgUpgrade4;
    public Image bgUpgrade5;

    public void ChangeUpgradeMode() {

        m_BBC_BallTeam.tag_continuouslyUpGrade = !m_BBC_BallTeam.tag_continuouslyUpGrade;
        UpdateUI();
        GameSoundController._instance.PlayOnClickButtonSound();
    }

    /// <summary>
    /// Only reads the flag, so calling it alone brings the panel back in line without changing the
    /// mode.
    /// </summary>
    public void UpdateUI() {

        string upgradeStr = string.Format( LanguageController.GetText( "tx_ui_oridinaryUpgrade" ) );
        Sprite sprite = spUpgradeDefault;

        if ( m_BBC_BallTeam.tag_continuouslyUpGrade ) {
            upgradeStr = string.Format( LanguageController.GetText( "tx_ui_coutinouslyUpgrade" ) );
            sprite = spUpgradeContinously;
        }

        txUpgrade.text = upgradeStr;

        bgUpgrade1.sprite = sprite;
        bgUpgrade2.sprite = sprite;
        bgUpgrade3.sprite = sprite;
        bgUpgrade4.sprite = sprite;
        bgUpgrade5.sprite = sprite;

    }
}
