/*
 * Drives one shared popup that serves several purposes: confirming a reset or a film start,
 * choosing a random director or actor, creating an actor, and entering an investment. Each Init
 * overload first switches the popup back from investment mode when the invest section is showing,
 * then sets the text and shows the dialog. Callers attach their own OK and cancel handlers after
 * calling Init. InitInvest instead shows the slider and invest buttons, hides the confirm buttons
 * and wires the slider to the current setup panel. A separate flag records whether a tip should be
 * shown, and ResetToggle sets it back to true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BBC_FilmingDeal : MonoBehaviour
{
    public BBC_FilmingOperating nowoperating;
    public Text HintText;
    public Button OkButton;
    public Button cancelButton;  //取消
    public Button cancelBtn;   //关闭面板
    public Button InvestBtn;  //确定投资
    public Button cancelInvestBtn;
    public GameObject invest;  //投资按钮
    public Text tx_invest;
    public Slider InVestSlider;
    private bool ifNeedTip = true;  //是否需要点提示 
    private string hint_Str = string.Empty;
    private void Awake()
    {
    }
    public void Init(DealType type)
    {
        // Investment mode hides the OK and cancel buttons, so they are restored here before the
        // dialog is reused for a confirmation.
        if (invest.gameObject.activeSelf)
        {
            invest.gameObject.SetActive(false);
            InvestBtn.gameObject.SetActive(false);
            OkButton.gameObject.SetActive(true);
            cancelButton.gameObject.SetActive(true);
        }
        HintText.gameObject.SetActive(true);
        switch (type)
        {
            case DealType.reset:
                // Disabling the Button component leaves the close button visible but ignores
                // clicks, so a reset can only be confirmed or cancelled.
                cancelBtn.enabled = false;
                gameObject.SetActive(true);
                HintText.text = string.Format(LanguageController.GetText("tx_code_ResetAllData"));
                break;
            case DealType.askconfirm:
                cancelBtn.enabled = true;
                gameObject.SetActive(true);
                HintText.text = string.Format(LanguageController.GetText("tx_code_CofirmFilming"));
                break;
            case DealType.askconfirmAge70:
                cancelBtn.enabled = true;
                gameObject.SetActive(true);
                HintText.text = string.Format(LanguageController.GetText("tx_code_CofirmFilmingAge70"));
                break;
            default:
                break;
        }
    }

    public void InitInvest(BBC_FilmingOperating operating, Player m_Player)
    {
        nowoperating = operating;
        invest.gameObject.SetActive(true);
        InvestBtn.gameObject.SetActive(true);
        OkButton.gameObject.SetActive(false);
        cancelButton.gameObject.SetActive(false);
        HintText.gameObject.SetActive(false);
        cancelBtn.enabled = false;
        // The slider starts from 0 for every new investment; the handler reads the nowoperating
        // field when it runs, so it always updates the panel set by the latest call.
        InVestSlider.value = 0;
        tx_invest.text = LanguageController.GetText("tx_code_investData1");
        InVestSlider.onValueChanged.RemoveAllListeners();
        InVestSlider.onValueChanged.AddListener(delegate (float value)
        {
            nowoperating.UpdateInvestNum(InVestSlider, tx_invest);
        });  
        //投资金额
        InvestBtn.onClick.RemoveAllListeners();
        InvestBtn.onClick.AddListener(delegate
        {
            // Deducts the amount the setup panel currently holds; the dialog itself does not check
            // the player's balance here.
            m_Player.money -= nowoperating.investData.investNum;
            GameSoundController._instance.PlayCostMoneySound();
            gameObject.SetActive(false);
        });
        cancelInvestBtn.onClick.RemoveAllListeners();
        cancelInvestBtn.onClick.AddListener(delegate
        {
            // Cancelling lets the setup panel undo its own investment state before the dialog
            // closes.
            nowoperating.CancelInvest();
            gameObject.SetActive(false);
            GameSoundController._instance.PlayOnClickButtonCloseSound();
        });
    }

    public void Init(BBC_FilmDirector director)
    {
        if (invest.gameObject.activeSelf)
        {
            invest.gameObject.SetActive(false);
            InvestBtn.gameObject.SetActive(false);
            OkButton.gameObject.SetActive(true);
            cancelButton.gameObject.SetActive(true);
        }
        HintText.gameObject.SetActive(true);
        string str = string.Empty;
        cancelBtn.enabled = true;
        gameObject.SetActive(true);
        // The cost comes from the director object and is formatted with thousands separators, e.g.
        // 1234567 becomes "1,234,567" in an English culture.
        str = director.CalcRandomDirectorCost().ToString("N0");
        HintText.text = string.Format(LanguageController.GetText("tx_code_RandomDirector"), str);
    }

    public void Init(BBC_FilmActor actor, ActorOperating type, bool showToggle = true)
    {
        if (invest.gameObject.activeSelf)
        {
            invest.gameObject.SetActive(false);
            InvestBtn.gameObject.SetActive(false);
            OkButton.gameObject.SetActive(true);
            cancelButton.gameObject.SetActive(true);
        }
        HintText.gameObject.SetActive(true);
        cancelBtn.enabled = true;
        string str = string.Empty;
        // Only the Random and Create operations open the dialog; any other value leaves it closed
        // but still resets the buttons above.
        switch (type)
        {
            case ActorOperating.Random:
                gameObject.SetActive(true);
                str = actor.CalcRandomActorCost().ToString("N0");
                HintText.text = string.Format(LanguageController.GetText("tx_code_RandomActor"), str);
                break;
            case ActorOperating.Create:
                gameObject.SetActive(true);
                HintText.text = string.Format(LanguageController.GetText("tx_code_CreateActor"));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 属性改变是否需要点提示
    /// </summary>
    /// <param name="value"></param>
    private void ChangeNeedTip(bool value)
    {
        // The stored flag is the inverse of the value passed in, so a true value turns the tip
        // off.
        ifNeedTip = !value;
    }
    /// <summary>
    /// 获取提示状态
    /// </summary>
    /// <returns></returns>
    public bool GetIfNeedTip()
    {
        return ifNeedTip;
    }

    public void ResetToggle()
    {
        ifNeedTip = true;
    }
}
