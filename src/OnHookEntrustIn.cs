/*
 * Runs the entrust action of the current idle checkpoint: the light earned this round is added to
 * the checkpoint's lasting light, its income is reset and the round starts again, paid for with
 * managers. UpdateEntrustTab is polled to keep the main entrust button showing the light on offer
 * and, while this panel is open, the before and after multipliers and the manager cost. Entrust
 * checks the managers, records what it spends, resets the checkpoint, saves, then refreshes the
 * controller and plays the animation.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 委托(将本关收益总计转化为点位亮度，重新开始本关)
/// </summary>
public class OnHookEntrustIn : MonoBehaviour
{
    public OnHookController m_OnHookController;
    public Text txFormerAddition;//当前亮度加成
    public Text txLastAddition;//委托后亮度加成
    public Text txLight;//本次获得亮度
    public Text txCost;//消耗经理人数
    public GameObject objEntrustAni;//委托动画(结束时由OnHookAniEvent.AfterEntrust提示)

    /// <summary>
    /// 打开委托界面
    /// </summary>
    public void ShowTab()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        gameObject.SetActive(true);
        UpdateEntrustTab();
    }

    public void Close()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新委托按钮与委托界面(OnHookUpdateUI每0.1秒调用)
    /// </summary>
    public void UpdateEntrustTab()
    {
        OnHookCheckPoint cp = m_OnHookController.curCheckPoint;
        // With no current checkpoint nothing is updated, not even the button text.
        if (cp == null)
        {
            return;
        }
        double light = cp.GetLastLight();
        m_OnHookController.txEntrust.text = "+" + MoneyFormat.Default(light);
        // The button text stays current even while the panel is hidden; the panel fields only
        // update when it is shown.
        if (!gameObject.activeSelf)
        {
            return;
        }
        txLight.text = MoneyFormat.Default(light);
        txFormerAddition.text = "x" + MoneyFormat.Default(cp.GetFormerAddition());
        //委托后: 1 + (原亮度 + 本次亮度) * 0.02
        txLastAddition.text = "x" + MoneyFormat.Default(1 + (cp.saveData.formerLight + light) * 0.02);
        txCost.text = GetCostCount().ToString();
    }

    /// <summary>
    /// 委托需要消耗的经理人数(依次从百万、千万、亿万经理人中扣除)
    /// </summary>
    int GetCostCount()
    {
        OnHookCheckPointOriData oriData = m_OnHookController.curCheckPoint.oriData;
        return oriData.costMillionaire + oriData.costMultiMmillionaire + oriData.costBillionaire;
    }

    /// <summary>
    /// 委托(产业等级重置)
    /// </summary>
    public void EntrustIn()
    {
        Entrust(false);
    }

    /// <summary>
    /// 看广告委托(保留产业等级)
    /// </summary>
    public void EntrustInReward_AD()
    {
        Entrust(true);
    }

    void Entrust(bool tag_keepLv)
    {
        OnHookCheckPoint cp = m_OnHookController.curCheckPoint;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        //计算经理人消耗
        OnHookCalManagerCost firstCal = m_OnHookController.listCalManCost[0];
        // Only the first calculator is initialized and given the cost; the amount actually covered
        // is then summed over every calculator.
        firstCal.Init(ls);
        int cost = GetCostCount();
        firstCal.Cal(cost);
        int factCost = 0;
        foreach (OnHookCalManagerCost cal in m_OnHookController.listCalManCost)
        {
            factCost += cal.factCost;
        }
        // If the covered total falls short, the method returns before changing the save data, and
        // the hint shows the required count.
        if (factCost < cost)
        {
            GameSoundController._instance.PlayOnClickButtonCloseSound();
            string tx = string.Format(LanguageController.GetText("tx_code_OnHookEntrustNotEnoughManager"), cost);
            MainHintController._instance.ShowMainOtherHint(tx, false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
            return;
        }
        // Indices 0, 1 and 2 feed the millionaire, multimillionaire and billionaire totals, so the
        // list needs three calculators in that order.
        ls.costMillionaire += m_OnHookController.listCalManCost[0].factCost;
        ls.costMultiMillionaire += m_OnHookController.listCalManCost[1].factCost;
        ls.costBillionaire += m_OnHookController.listCalManCost[2].factCost;

        //亮度累计，收益重置
        cp.saveData.formerLight += cp.GetLastLight();
        cp.ResetSelfData();
        cp.saveData.AllIncome = cp.saveData.incomeDefault;
        cp.saveData.tag_showEntrustBtn = false;
        // The ad path skips resetting items and solo additions, so industry levels survive.
        if (!tag_keepLv)
        {
            cp.ResetItemDataIn();
            cp.InitItem();
            cp.StartCalculating();
            m_OnHookController.m_OnHookSoloAddition.ResetDatas();
            m_OnHookController.m_OnHookSoloAddition.ResetUI();
        }
        // Saved before the controller recomputes the extra addition and redraws.
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(ls);

        m_OnHookController.CalExAddition();
        m_OnHookController.UpdateUI();
        m_OnHookController.ShowOrHideEntrustBtn();
        gameObject.SetActive(false);
        objEntrustAni.SetActive(true);
        GameSoundController._instance.PlayOnHookEnterCountry();
    }
}
