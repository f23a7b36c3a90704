/*
 * Offers a fixed-price treatment. Pay(string, int) rejects the click while the player is
 * critically ill or an event is pending; otherwise it shows treatmentMoney and opens the panel.
 * Pay() checks the money and, if there is enough, passes the amount to Player.Hospital and adds it
 * to TotalValues. The price comes only from the treatmentMoney field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 医疗支出：花钱把健康恢复满（Player.Hospital），没有表格数据，按钮在场景中
/// </summary>
public class Payment_Treatment : MonoBehaviour, IPayment
{
    private Player m_Player;

    public Text cost_UI;
    public GameObject ObjBG;
    public GameObject objBg_Mask;
    public GameObject objNotEnough;
    public long TotalValues;

    [Header("医疗费用")]
    public long treatmentMoney = 100000;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void Cancel()
    {
        ObjBG.SetActive(false);
        objBg_Mask.SetActive(false);
        GameSoundController._instance.PlayOnClickButtonCloseSound();
    }

    public void Pay()  //购买确认
    {
        if (m_Player.money < treatmentMoney)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            ObjBG.SetActive(false);
            // On failure the mask stays on under the not-enough notice.
            objNotEnough.SetActive(true);
        }
        else
        {
            GameSoundController._instance.PlayCostMoneySound();
            // Money is not subtracted in this class; the amount is handed to Player.Hospital.
            m_Player.Hospital(treatmentMoney);
            m_Player.SetYearCount();
            TotalValues += treatmentMoney;
            m_Player.UpdateHealthIcon();
            objBg_Mask.SetActive(false);
            ObjBG.SetActive(false);
            GameHintController._instance.ShowHintText();
        }
    }

    public void Pay(string str, int m)
    {
        //基础情况过滤
        if (GameDataController.isill)    //病危，只能接受选择，排除其他行动可能性
        {
            GameHintController._instance.ShowIsill(m_Player.GetCurrentillTime());
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        if (m_Player.tag_idleAbout) //事件触发，只能接受选择，排除其他行动可能性
        {
            string eventMsg = string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutAct"));
            GameHintController._instance.ShowOtherInformEventHint(eventMsg);
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        // Only the cost text is set, because this panel has no item name or effect lines.
        cost_UI.text = string.Format(LanguageController.GetText("tx_code_paymentBuyGoodsCost"), treatmentMoney);
        objBg_Mask.SetActive(true);
        ObjBG.SetActive(true);
    }

    public void SetButton(GameObject obj)
    {
    }

    public long GetTotalValues()
    {
        return TotalValues;
    }
    public void ClearTotalValues()
    {
        TotalValues = 0;
    }
}
