/*
 * Rebuilds the player's summary panel each time it is enabled. The text block is cleared and
 * refilled from PlayerPrfsTools.PlayData with one line per statistic. The qualifying badge shows
 * only once qualifying is unlocked, with icons taken from the icon dictionary for the current
 * level and its parent level. ReshowName refreshes only the name label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelfSummaryController : MonoBehaviour
{
    public Image qualiyingLvBg;//奖杯
    public Image qualifyingBigLvIcon;//奖杯
    public Image qualifyingSmallLvIcon;//奖杯
    public Text qualigyingLvTx;//奖杯
    public Text tx;
    public Text txName;
    private void OnEnable()
    {
        // Cleared first because ShowSelfData only appends; without this, every enable would repeat
        // the lines.
        tx.text = string.Empty;
        ShowSelfData();


        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        if (!playData.tag_unlockQualifying)
        {
            qualiyingLvBg.gameObject.SetActive(false);
        }
        else
        {
            qualiyingLvBg.gameObject.SetActive(true);
            QualifyingSmallLevel curLvData = GameDataController._instance.m_QualifyingController.curLv;
            // Both icon names must exist as keys in dicIcon_Qualifying; the big icon comes from
            // the parent level.
            qualifyingBigLvIcon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[curLvData.fatherLevel.iconName];
            qualifyingSmallLvIcon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[curLvData.iconName];
            qualigyingLvTx.text = curLvData.Name;
        }

    }

    /// <summary>
    /// 关机时展示自己的数据
    /// </summary>
    private void ShowSelfData()
    {
        LocalSelfJsonData mMe = PlayerPrfsTools.PlayData;

        txName.text = mMe.name;
        TextAddContent(tx, LanguageController.GetText("tx_code_totalNumber_summ") + mMe.allRound.ToString("N0"));
        TextAddContent(tx, LanguageController.GetText("tx_code_MaxMoney_summ") + mMe.historicHighMoney.ToString("N0"));
        TextAddContent(tx, LanguageController.GetText("tx_code_AvgMoney_summ") + mMe.retireMoneyAvg.ToString("N0"));
        // Each of the three format strings fills its two placeholders with the matching pair of
        // PlayData fields.
        string mText = string.Format(LanguageController.GetText("tx_code_MCount_summ"), mMe.millionaireTime, mMe.costMillionaire);
        string mTextsecond = string.Format(LanguageController.GetText("tx_code_BCount_summ"), mMe.multimillionaireTime, mMe.costMultiMillionaire);
        string mTextthird = string.Format(LanguageController.GetText("tx_code_ECount_summ"), mMe.oneHundredMillion, mMe.costBillionaire);
        TextAddContent(tx, mText);
        TextAddContent(tx, mTextsecond);
        TextAddContent(tx, mTextthird);
    }

    private void TextAddContent(Text tx, string str)
    {
        // Every line, including the last, ends with a newline.
        tx.text += str + "\n";
    }

    public void ReshowName()
    {
        LocalSelfJsonData mMe = PlayerPrfsTools.PlayData;
        txName.text = mMe.name;
    }
}
