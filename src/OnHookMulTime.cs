/*
 * Keeps a pool of multiplier time in seconds. MulTimeSurplus clamps it to between zero and
 * onHookMulTimeMaxHours hours, OnHookOfflineCalculator counts it down each second, and UpdateUI
 * mirrors it to the text, slider and power sprite. Watching an ad or spending diamonds adds two
 * hours and recalculates the controller's extra addition. When the pool reaches zero, UpdateUI
 * recalculates once more and sets tag_timeOver.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂机效率
/// </summary>
public class OnHookMulTime : MonoBehaviour {

    public OnHookController m_OnHookController;

    public Text txSurplusTime;
    public Slider sdSurplusTime;
    public Button btnDiamond;
    public GameObject objCostDiamondAskTab;

    /// <summary>
    /// Starts true, so UpdateUI does nothing until time is added. Both Add methods reset it to
    /// false.
    /// </summary>
    [HideInInspector]
    public bool tag_timeOver = true;

    private float mulTimeSurplus;
    [HideInInspector]
    public float MulTimeSurplus
    {
        get
        {
            return mulTimeSurplus;
        }
        set
        {
            mulTimeSurplus = value;
            // The pool is clamped to the cap in seconds. For example, with an 8-hour cap (28800
            // s), 27000 plus 7200 stores 28800.
            if (mulTimeSurplus >= GameDataController.onHookMulTimeMaxHours * 3600)
            {
                mulTimeSurplus = GameDataController.onHookMulTimeMaxHours * 3600;
            }
            // Negative results, such as a decrement at zero, are stored as zero.
            if (MulTimeSurplus <= 0)
            {
                mulTimeSurplus = 0;
            }
        }
    }

    private void OnEnable()
    {
        UpdateSurplusTimeTx();
        sdSurplusTime.value = mulTimeSurplus;
    }
    
    public void UpdateUI()
    {

        if (tag_timeOver)
        {
            return;
        }


        UpdateSurplusTimeTx();
        sdSurplusTime.value = mulTimeSurplus;
        // On reaching zero, the flag stops further updates and the controller's addition is
        // recalculated once.
        if (MulTimeSurplus == 0)
        {
            tag_timeOver = true;
            m_OnHookController.CalExAddition();
        }
    }
    public void UpdateSurplusTimeTx()
    {
        string txTime = TimeTool.TranslateTimeFormat(MulTimeSurplus);
        // The setter keeps the value between 0 and the cap, so percent stays within 0–100. For
        // example, 7200 s of a 28800 s cap is 25% and picks the low sprite.
        float percent = mulTimeSurplus / (GameDataController.onHookMulTimeMaxHours * 3600) * 100;
        Sprite curSprite = null;
        if (percent == 0)
        {
            curSprite = m_OnHookController.spPowerEmpty;
        }
        else if (percent > 0 && percent <= 50)
        {
            curSprite = m_OnHookController.spPowerLow;
        }
        else if (percent > 50 && percent <= 90)
        {
            curSprite = m_OnHookController.spPowerMid;
        }
        else if (percent > 90 && percent <= 100)
        {
            curSprite = m_OnHookController.spPowerHigh;
        }

        txSurplusTime.text = txTime;
        m_OnHookController.txMulTimeSurplus.text = txTime;
        m_OnHookController.imgMulTime.sprite = curSprite;
    }

    public void AddMulTime_AD()
    {
        // 7200 seconds is two hours, and the setter clips it at the cap.
        MulTimeSurplus += 7200;
        tag_timeOver = false;
        m_OnHookController.CalExAddition();
        UpdateUI();

        if (m_OnHookController.tag_showGuid)
        {
            m_OnHookController.m_OnHookGuid.IncreaseStep();
            gameObject.SetActive(false);
        }


        string _text = string.Format(LanguageController.GetText("tx_code_OnHookTwoHoursMulTime"));
        MainHintController._instance.ShowMainOtherHint(_text, true, true, HintType_MainOther.Common);
        MainHintController._instance.ShowHintText();
    }

    public void AddMulTime_Diamond()
    {
        // With fewer than 10 diamonds only a hint is shown. Otherwise the diamonds are deducted
        // and saved before the time is granted.
        int cost = 10;

        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        if(ls.diamond < cost)
        {
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_heirloomNotEnoughDiamond"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
        else
        {
            ls.diamond -= cost;
            PlayerPrfsTools.Instance.SaveUserData(ls);
            MulTimeSurplus += 7200;
            tag_timeOver = false;
            m_OnHookController.CalExAddition();
            UpdateUI();

            if (m_OnHookController.tag_showGuid)
            {
                m_OnHookController.m_OnHookGuid.IncreaseStep();
                gameObject.SetActive(false);
            }


            string _text = string.Format(LanguageController.GetText("tx_code_OnHookTwoHoursMulTime"));
            MainHintController._instance.ShowMainOtherHint(_text, true, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();

            GameDataController._instance.m_GameStrartController.ShowDiamond();
        }
        // The confirmation tab closes whether or not the purchase went through.
        objCostDiamondAskTab.SetActive(false);

    }

    public void Close()
    {
        gameObject.SetActive(false);
        if (m_OnHookController.tag_showGuid)
        {
            m_OnHookController.m_OnHookGuid.IncreaseStep();
        }
    }

    public void HideBtn()
    {
        // The diamond button stays visible only when tag_TestIOS is set.
        if (!GameDataController._instance.tag_TestIOS)
        {
            btnDiamond.gameObject.SetActive(false);
        }
    }
}
