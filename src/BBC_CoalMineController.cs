/*
 * Builds and coordinates the list of mine cards. Init clears the old cards and the static name
 * lists. IEInit then creates one card and one hidden detail panel per entry in
 * GameDataController's mine list, 0.1 seconds apart, and finally sets the starting price and
 * market risk. The controller holds the price and coal risk that every card reads while redrawing,
 * updates them in NextYear before passing the new price to each card, and sums the owned cards'
 * earnings in Income. Buy and sell clicks come here first: the controller checks the player's
 * blocking conditions, opens the deal dialog or a tip, and calls the card's BuySuccess or
 * SaleSuccess once money changes hands.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class BBC_CoalMineController : MonoBehaviour
{
    public Image bgBtn;
    public Sprite spBtnCoal;
    public Sprite spBtnPetroleum;
    public Text txBtnCoal;

    public Transform parent_Transform;
    public Text price_Text;
    public Text risk_coal_Text;
    public GameObject coalMine_obj;
    public GameObject introduce_obj;
    public GameObject deal_Obj;
    public GameObject tip_Obj;

    private BBC_CoalMineDeal m_CoalMineDeal;
    private BBC_CoalMineTip m_BBC_CoalMineTip;

    private Player m_Player;

    /// <summary>
    /// Price shared by all cards; first set at the end of IEInit and advanced in NextYear.
    /// </summary>
    private int price;
    /// <summary>
    /// Market coal risk added into every owned card's total risk.
    /// </summary>
    private int coalRisk;
    private List<BBC_CoalMine> m_CoalMineList = new List<BBC_CoalMine>();

    /// <summary>
    /// Allows one purchase record and one closure record per game; both are reset in Init.
    /// </summary>
    private bool isFirst = true;
    private bool isFirstCloseMine = true;

    /// <summary>
    /// Caches the deal and tip components used by the buy and sell flows.
    /// </summary>
    public void Start()
    {
        m_CoalMineDeal = deal_Obj.GetComponent<BBC_CoalMineDeal>();
        m_BBC_CoalMineTip = tip_Obj.GetComponent<BBC_CoalMineTip>();
    }

    public void Init(Player m_Player)
    {
        this.m_Player = m_Player;
        isFirst = true;
        isFirstCloseMine = true;

        txBtnCoal.text = LanguageController.GetText("tx_code_Coal");

        foreach (Transform child in this.parent_Transform)
        {
            // Removes every old card and panel, since IEInit creates both under this parent.
            Destroy(child.gameObject);
        }
        m_CoalMineList.Clear();
        //旧的矿已销毁，它们的名字可以再用（否则几十局后名字用尽，取名一直循环）
        CoalMineData.nameList.Clear();
        CoalMineData.petroleumNameList.Clear();
        // Stopping by name first ends a build still running from an earlier Init, so two builds
        // never add cards at once.
        StopCoroutine("IEInit");
        StartCoroutine("IEInit");
    }
    IEnumerator IEInit()
    {
        // Cards are created one per 0.1 seconds of scaled time; until the loop ends, price and
        // coalRisk keep their earlier values.
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < GameDataController.m_CoalMineData_list.Count; i++)
        {
            GameObject mine = Instantiate(coalMine_obj, parent_Transform);
            // The panel is a sibling under the same parent and starts hidden; the card opens it on
            // click.
            GameObject introduce = Instantiate(introduce_obj, parent_Transform);
            introduce.SetActive(false);

            BBC_CoalMine tmp_mine = mine.GetComponent<BBC_CoalMine>();
            // Each card gets a new data object built from its list entry and the shared config.
            CoalMineData t_CoalMineData = new CoalMineData(GameDataController.m_CoalMineData_list[i], GameDataController.m_CoalMineConfigData);
            tmp_mine.Init(this, introduce, t_CoalMineData);
            m_CoalMineList.Add(tmp_mine);

            yield return new WaitForSeconds(0.1f);
        }

        // The starting price comes from config and the market risk from CoalMineData.
        price = GameDataController.m_CoalMineConfigData.P_money;
        coalRisk = CoalMineData.GetCoalMineRisk();
        price_Text.text = price.ToString();
        risk_coal_Text.text = GetRiskDescribe(coalRisk);
    }
    /// <summary>
    /// 进入下一年
    /// </summary>
    public void NextYear()
    {
        // Price and risk are updated before the cards, because each card's redraw reads them back
        // through GetCoalMinePrice and GetCoalMineCoalRisk.
        price = CoalMineData.NextYearPrice(price);
        coalRisk = CoalMineData.GetCoalMineRisk();

        for (int i = 0; i < m_CoalMineList.Count; i++)
        {
            m_CoalMineList[i].NextYear(m_Player, price);
        }
        risk_coal_Text.text = GetRiskDescribe(coalRisk);
        price_Text.text = price.ToString();
    }
    /// <summary>
    /// 所有的煤矿年收入
    /// </summary>
    public void Income()
    {
        long tmp = 0;
        for (int i = 0; i < m_CoalMineList.Count; i++)
        {
            if (m_CoalMineList[i].GetIfhasBuy())
            {
                tmp += m_CoalMineList[i].Income(m_Player, price);
            }
        }
        if (tmp > 0)
        {
            string tmpstr = "tx_code_MineIncomTip";
            if (m_Player.tag_turnCoalToPetroleum)
            {
                tmpstr = "tx_code_PetroleumIncomTip";
            }
            string hint = string.Format(LanguageController.GetText(tmpstr), tmp);
            GameHintController._instance.ShowBBCIncome(hint, BBCHint.BBC_Normal, true);
            m_Player.ChangeHealth(-5);
        }
    }
    /// <summary>
    /// 返回当前价格
    /// </summary>
    /// <returns></returns>
    public int GetCoalMinePrice()
    {
        return price;
    }
    /// <summary>
    /// 返回当前煤矿风险
    /// </summary>
    /// <returns></returns>
    public int GetCoalMineCoalRisk()
    {
        return coalRisk;
    }
    /// <summary>
    /// 买卖大矿
    /// </summary>
    /// <param name="t_CoalMine"></param>
    public void BuyCoalMineEvent(BBC_CoalMine t_CoalMine)
    {
        if (GameDataController.isill)
        {
            GameHintController._instance.ShowIsill(m_Player.GetCurrentillTime());
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        if (m_Player.tag_idleAbout)
        {
            string hintText = string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutAct"));
            GameHintController._instance.ShowOtherInformEventHint(hintText, false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        if (t_CoalMine.GetIfhasBuy())
        {
            deal_Obj.SetActive(false);
            tip_Obj.SetActive(true);
            m_BBC_CoalMineTip.Init(TipType.Cocal_HasBuy);
        }
        else
        {
            deal_Obj.SetActive(true);
            tip_Obj.SetActive(false);
            m_CoalMineDeal.Init(t_CoalMine, DealType.buy);
            // One buy button serves every card, so old listeners are removed first; without this,
            // one click would also buy every card the dialog was opened for earlier.
            m_CoalMineDeal.buyButton.onClick.RemoveAllListeners();
            m_CoalMineDeal.buyButton.onClick.AddListener(() =>
            {
                BuyCoalMine(t_CoalMine);
                GameSoundController._instance.PlayOnClickButtonSound();
            });
        }
    }
    /// <summary>
    /// 买矿
    /// </summary>
    /// <param name="t_CoalMine"></param>
    public void BuyCoalMine(BBC_CoalMine t_CoalMine)
    {
        CoalMineData t_CoalMineData = t_CoalMine.GetData();
        long value = t_CoalMineData.coalMine_value;
        if (t_CoalMine.GetIfHadBuy())
        {
            value = System.Convert.ToInt64(value * 1.5);
        }

        if (m_Player.money >= value)
        {
            m_Player.money -= value;
            GameSoundController._instance.PlayCostMoneySound();
            t_CoalMine.BuySuccess();
            // Only the first purchase since Init writes the record and grants the achievement.
            if (isFirst)
            {
                FirstBuyRecord(t_CoalMine);
                isFirst = false;
            }
            deal_Obj.SetActive(false);
        }
        else
        {
            deal_Obj.SetActive(false);
            tip_Obj.SetActive(true);
            m_BBC_CoalMineTip.Init(TipType.NotEnoughMoney);
        }
    }
    /// <summary>
    /// 卖矿处理
    /// </summary>
    /// <param name="t_CoalMine"></param>
    public void SaleCoalMineEvent(BBC_CoalMine t_CoalMine)
    {
        if (GameDataController.isill)
        {
            GameHintController._instance.ShowIsill(m_Player.GetCurrentillTime());
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        if (m_Player.tag_idleAbout)
        {
            string hintText = string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutAct"));
            GameHintController._instance.ShowOtherInformEventHint(hintText, false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        if (t_CoalMine.GetIfhasBuy())
        {
            deal_Obj.SetActive(true);
            tip_Obj.SetActive(false);
            m_CoalMineDeal.Init(t_CoalMine, DealType.sale);
            m_CoalMineDeal.saleButton.onClick.RemoveAllListeners();
            // The sale button is shared in the same way, so its old listeners are removed just
            // above.
            m_CoalMineDeal.saleButton.onClick.AddListener(() =>
            {
                SaleCoalMine(t_CoalMine);
                GameSoundController._instance.PlayOnClickButtonSound();
            });
        }
        else
        {
            deal_Obj.SetActive(false);
            tip_Obj.SetActive(true);
            m_BBC_CoalMineTip.Init(TipType.DontHave);
        }
    }
    /// <summary>
    /// 卖矿事件
    /// </summary>
    /// <param name="t_CoalMine"></param>
    private void SaleCoalMine(BBC_CoalMine t_CoalMine)
    {
        CoalMineData t_CoalMineData = t_CoalMine.GetData();
        m_Player.money += t_CoalMineData.coalMine_value;
        GameSoundController._instance.PlayAddMoneySound();
        t_CoalMine.SaleSuccess();
        deal_Obj.SetActive(false);
    }
    /// <summary>
    /// 首次买矿记录
    /// </summary>
    /// <param name="t_CoalMine"></param>
    private void FirstBuyRecord(BBC_CoalMine t_CoalMine)
    {
        string recordstr = string.Format(LanguageController.GetText("tx_code_BuyMineRecord"), GameDataController.year, t_CoalMine.GetData().name);
        m_Player.addPlayerRecord(recordstr);
        AchievementController.Instance.CoalBoss();
        GameHintController._instance.ShowHintText();
    }
    /// <summary>
    /// 玩家首次破产某矿，记录
    /// </summary>
    /// <param name="t_CoalMine"></param>
    public void FirstCoalCloseRecord(BBC_CoalMine t_CoalMine)
    {
        if (isFirstCloseMine)
        {
            isFirstCloseMine = false;
            string recordstr = string.Format(LanguageController.GetText("tx_code_CloseMineRecord"), GameDataController.year, t_CoalMine.GetData().name);
            m_Player.addPlayerRecord(recordstr);
        }
    }

    /// <summary>
    /// 获得总金额
    /// </summary>
    /// <returns></returns>
    public long GetTotalMoney()
    {
        long totalmoney = 0;
        for (int i = 0; i < m_CoalMineList.Count; i++)
        {
            if (m_CoalMineList[i].GetIfhasBuy())
            {
                totalmoney += m_CoalMineList[i].GetData().coalMine_value;
            }
        }
        return totalmoney;
    }
    /// <summary>
    /// 清空所有的煤矿
    /// </summary>
    public void ResetCoalMine()
    {
        foreach (Transform child in this.parent_Transform)
        {
            Destroy(child.gameObject);
        }
        m_CoalMineList.Clear();
    }
    /// <summary>
    /// 关闭其他矿的详细介绍页
    /// </summary>
    /// <param name="t_CoalMine"></param>
    public void CloseAllIntroduce(BBC_CoalMine t_CoalMine)
    {
        for (int i = 0; i < m_CoalMineList.Count; i++)
        {
            if (t_CoalMine != m_CoalMineList[i])
            {
                m_CoalMineList[i].CloseMyIntroduce();
            }
        }
    }
    /// <summary>
    /// 风险程度描述
    /// </summary>
    /// <param name="risk">风险等级</param>
    /// <returns></returns>
    private string GetRiskDescribe(int risk)
    {
        string tmp = LanguageController.GetText("tx_code_Risk_01"); ;
        if (risk >= 0 && risk < 6)
        {
            tmp = LanguageController.GetText("tx_code_Risk_01");
        }
        else if (risk >= 6 && risk < 12)
        {
            tmp = LanguageController.GetText("tx_code_Risk_02");
        }
        else if (risk >= 12 && risk < 18)
        {
            tmp = LanguageController.GetText("tx_code_Risk_03");
        }
        else if (risk >= 18 && risk < 24)
        {
            tmp = LanguageController.GetText("tx_code_Risk_04");
        }
        else if (risk >= 24)
        {
            tmp = LanguageController.GetText("tx_code_Risk_05");
        }
        return tmp;
    }
    /// <summary>
    /// Hides by collapsing the x scale instead of deactivating, so the object stays active and a
    /// running IEInit is not stopped.
    /// </summary>
    public void ShowObj(bool state)
    {
        if (state)
        {
            this.gameObject.transform.localScale = new Vector3(1f, 1f, 1);
        }
        else
        {
            this.gameObject.transform.localScale = new Vector3(0f, 1f, 1);
        }
    }
    /// <summary>
    /// Counts owned cards.
    /// </summary>
    public int GetOwnCoalCount()
    {
        int tmpcount = 0;
        foreach (BBC_CoalMine item in m_CoalMineList)
        {
            if (item.GetIfHasBuy())
            {
                tmpcount++;
            }
        }
        return tmpcount;
    }
    /// <summary>
    /// 煤矿转石油
    /// </summary>
    public void ExChangeCoalAndPetroleum()
    {

        string text_str = "tx_code_Coal";


        if (m_Player.tag_turnCoalToPetroleum)
        {
            bgBtn.sprite = spBtnPetroleum;
            text_str = "tx_code_petroleum";
        }
        else
        {
            bgBtn.sprite = spBtnCoal;
        }
        txBtnCoal.text = LanguageController.GetText(text_str);
        foreach (BBC_CoalMine item in m_CoalMineList)
        {
            item.ExChangeCoalAndPetroleum();
        }
    }
}
