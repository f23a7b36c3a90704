/*
 * Drives one mine card and its own detail panel. Init takes the controller, the detail panel
 * instance and the mine's data, finds the panel's widgets by child index, wires the buy, sell and
 * five exploit-level buttons, and draws everything through UpdateUI. Buying and selling go through
 * the controller, which opens the deal dialog and calls back BuySuccess or SaleSuccess to flip the
 * ownership flags and redraw. Each year the controller also calls Income, which either applies a
 * random risk event or credits the player and runs two achievement checks. It also calls NextYear,
 * which advances the data with the new price and redraws. UpdateUI reads the controller's current
 * price and market risk, so it relies on the controller set in Init.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BBC_CoalMine : MonoBehaviour
{
    public Text name_Text;
    public Text reserves_Text;
    public Text reservesTip_Text;//储量差异Tip
    public Text risk_Text;
    public Text riskTip_Text;//风险差异Tip
    public Text otherTip_Text;//其他差异Tip
    public Image bg_Image;
    /// <summary>
    /// Index 0 is the card background for an unowned mine and index 1 for an owned one, so the list
    /// needs at least two sprites.
    /// </summary>
    public List<Sprite> bg_Image_sprite = new List<Sprite>();
    public Button buy_Button;
    public Button sale_Button;
    public GameObject close_state_Obj;//关闭遮挡图片
    private GameObject close_state_IntroduceObj;//关闭详细数据弹出页中的遮挡图片

    /// <summary>
    /// The five exploit-level buttons are children 3 to 7 of the detail panel, found in InitDataUI.
    /// They are interactable only while the mine is owned and in the normal state.
    /// </summary>
    private Button state_01_button;
    private Button state_02_button;
    private Button state_03_button;
    private Button state_04_button;
    private Button state_05_button;

    private GameObject obj_introduce;//大矿介绍弹出页
    public GameObject obj_introduce_bg;//大矿介绍弹出页半透明背景

    /// <summary>
    /// These texts live inside the detail panel and are found by child index in InitDataUI rather
    /// than assigned in the inspector.
    /// </summary>
    private Text value_Text;
    private Text incomeYear_Text;
    private Text costYesr_Text;
    private Text risk_exploit_Text;
    private GameObject state_Tip;//提示文字

    /// <summary>
    /// Replaced in Init by the data the controller builds for this mine.
    /// </summary>
    private CoalMineData m_CoalMineData = new CoalMineData();
    /// <summary>
    /// True while the player owns the mine; set by BuySuccess and cleared by SaleSuccess.
    /// </summary>
    private bool ifhasBuy = false;
    /// <summary>
    /// Set on the first successful purchase and never cleared, so it stays true after a sale; the
    /// controller reads it through GetIfHadBuy when pricing a purchase.
    /// </summary>
    private bool ifHadBuy = false;//如果曾经买过，则再次购买为原价的一半
    private BBC_CoalMineController m_controller;

    private bool ifHightRiskExploit = false;//连续5年开发度高风险
    /// <summary>
    /// Counts consecutive income years spent at exploit level state_05; see
    /// HightExploitAchievement.
    /// </summary>
    private int hightRiskExploitYear = 0;


    /// <summary>
    /// Call once before any other method. InitDataUI needs the panel to find widgets, and UpdateUI
    /// needs the controller and data. Listeners are added here, so each further call would register
    /// the buy and sell handlers again.
    /// </summary>
    public void Init(BBC_CoalMineController m_controller, GameObject introduce, CoalMineData t_CoalMineData)
    {
        this.m_controller = m_controller;
        m_CoalMineData = t_CoalMineData;
        // Runs before InitDataUI, whose default exploit-level selection already changes the data's
        // state and redraws.
        m_CoalMineData.Init();
        obj_introduce = introduce;
        InitDataUI();
        UpdateUI();

        buy_Button.onClick.AddListener(BuyCoalMineEvent);
        sale_Button.onClick.AddListener(SaleCoalMinEvent);
    }
    /// <summary>
    /// 更新UI
    /// </summary>
    public void UpdateUI()
    {
        // Formats the value with thousands grouping, e.g. 1234567 becomes 1,234,567; the over and
        // close states later overwrite it with 0.
        value_Text.text = string.Format("{0:0,0}", m_CoalMineData.coalMine_value);

        if (ifhasBuy)
        {
            bg_Image.sprite = bg_Image_sprite[1];
            name_Text.text = string.Format("<color=#FFCE87FF>{0}</color>", m_CoalMineData.name);
            // Reserves are shown divided by 10000 inside the localized format string.
            reserves_Text.text = string.Format(LanguageController.GetText("tx_code_reserves_buy"), (m_CoalMineData.reserves_real / 10000));
            risk_Text.text = GetRiskDescribe(m_CoalMineData.risk);
            reservesTip_Text.text = LanguageController.GetText("tx_code_reservesTip_buy");
            riskTip_Text.text = LanguageController.GetText("tx_code_riskTip_buy");
            buy_Button.gameObject.SetActive(false);
            sale_Button.gameObject.SetActive(true);

            state_Tip.SetActive(true);

            // Recomputes the data's estimates with the controller's current price before the
            // income and remaining-years fields below are read.
            m_CoalMineData.UpdateEstimatedData(m_controller.GetCoalMinePrice());

            state_01_button.interactable = true;
            state_02_button.interactable = true;
            state_03_button.interactable = true;
            state_04_button.interactable = true;
            state_05_button.interactable = true;

            if (m_CoalMineData.m_state == CoalMineStats.normal)
            {
                Closetate(false);
                BannerState(false);
                // A costYear of zero is shown as no production: no-income texts and a total risk
                // of 0.
                if (m_CoalMineData.costYear == 0)
                {
                    incomeYear_Text.text = LanguageController.GetText("tx_code_noincomeYear");
                    costYesr_Text.text = LanguageController.GetText("tx_code_stopcostYesr");
                    risk_exploit_Text.text = GetTotalRiskDescribe(0);
                }
                else
                {
                    incomeYear_Text.text = string.Format("{0:0,0}", m_CoalMineData.incomeYear);
                    // Shows income in units of 10,000,000 with the matching unit text; see
                    // ConvertMoney for the truncation.
                    incomeYear_Text.text = ConvertMoney(m_CoalMineData.incomeYear, 10000000);
                    costYesr_Text.text = m_CoalMineData.costYear + LanguageController.GetText("tx_code_year");
                    // Total risk adds the controller's market coal risk, the risk_K of the chosen
                    // exploit level and the mine's own risk. For example, 5 + 8 + 4 = 17 falls in
                    // the TotalRisk_03 band.
                    risk_exploit_Text.text = GetTotalRiskDescribe(m_controller.GetCoalMineCoalRisk() + m_CoalMineData.current_ExploitState.risk_K + m_CoalMineData.risk);
                }
            }
            else
            {
                // Any non-normal state hands over to coalMineAbnormalState, which overrides the
                // buttons and texts set just above.
                coalMineAbnormalState(m_CoalMineData.m_state);
            }
        }
        else
        {
            bg_Image.sprite = bg_Image_sprite[0];
            name_Text.text = string.Format("<color=#FFF4D6FF>{0}</color>", m_CoalMineData.name);
            reserves_Text.text = string.Format(LanguageController.GetText("tx_code_reserves_Notbuy"), (m_CoalMineData.reserves_real / 10000));
            risk_Text.text = GetRiskDescribe(m_CoalMineData.risk);
            reservesTip_Text.text = LanguageController.GetText("tx_code_reservesTip_Nobuy");
            riskTip_Text.text = LanguageController.GetText("tx_code_riskTip_Nobuy");
            buy_Button.gameObject.SetActive(true);
            sale_Button.gameObject.SetActive(false);

            // An unowned mine cannot change exploit level.
            state_01_button.interactable = false;
            state_02_button.interactable = false;
            state_03_button.interactable = false;
            state_04_button.interactable = false;
            state_05_button.interactable = false;

            incomeYear_Text.text = LanguageController.GetText("tx_code_noincomeYear");
            costYesr_Text.text = LanguageController.GetText("tx_code_stopcostYesr");
            risk_exploit_Text.text = GetTotalRiskDescribe(0);

            state_Tip.SetActive(false);
        }

        // Runs last so the name drawn above is replaced by the coal or petroleum name that matches
        // the player's flag.
        ExChangeCoalAndPetroleum();
    }
    /// <summary>
    /// 异常限制状态UI
    /// </summary>
    /// <param name="state"></param>
    public void coalMineAbnormalState(CoalMineStats state)
    {
        buy_Button.gameObject.SetActive(false);
        sale_Button.gameObject.SetActive(false);

        state_Tip.SetActive(false);

        Closetate(false);
        BannerState(false);

        state_01_button.interactable = false;
        state_02_button.interactable = false;
        state_03_button.interactable = false;
        state_04_button.interactable = false;
        state_05_button.interactable = false;

        switch (state)
        {
            case CoalMineStats.over:
                incomeYear_Text.text = LanguageController.GetText("tx_code_noincome");
                costYesr_Text.text = LanguageController.GetText("tx_code_overcostYesr");
                risk_exploit_Text.text = GetTotalRiskDescribe(0);
                otherTip_Text.text = LanguageController.GetText("tx_code_over_otherTip");

                // In an exhausted mine, reserves and value both read 0 and no trade button is
                // shown.
                reserves_Text.text = 0.ToString();
                value_Text.text = "0";
                break;
            case CoalMineStats.banned:
                // A banned mine can still be sold, so only the sale button comes back.
                sale_Button.gameObject.SetActive(true);

                incomeYear_Text.text = LanguageController.GetText("tx_code_noincome");
                // The remaining stop years come from the current event, so m_CoalMine_Event must
                // be set whenever the state is banned.
                costYesr_Text.text = string.Format(LanguageController.GetText("tx_code_stopyears"), m_CoalMineData.m_CoalMine_Event.year);
                risk_exploit_Text.text = GetTotalRiskDescribe(m_controller.GetCoalMineCoalRisk() + m_CoalMineData.current_ExploitState.risk_K + m_CoalMineData.risk);
                otherTip_Text.text = LanguageController.GetText("tx_code_ban_otherTip");
                // Shows the small overlay on each exploit-level button.
                BannerState(true);
                break;
            case CoalMineStats.close:
                incomeYear_Text.text = LanguageController.GetText("tx_code_noincome");
                costYesr_Text.text = LanguageController.GetText("tx_code_stopForever");
                risk_exploit_Text.text = GetTotalRiskDescribe(0);
                value_Text.text = "0";
                // Shows the closed cover on both the card and the detail panel.
                Closetate(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 初始化数据UI
    /// </summary>
    private void InitDataUI()
    {
        value_Text = obj_introduce.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        incomeYear_Text = obj_introduce.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        costYesr_Text = obj_introduce.transform.GetChild(2).GetChild(0).GetComponent<Text>();

        state_01_button = obj_introduce.transform.GetChild(3).GetComponent<Button>();
        // Each level button records its level in the data, moves the selection marker onto itself
        // and plays the click sound.
        state_01_button.onClick.AddListener(delegate
        {
            coalMineStateChange(state_01_button.gameObject, CoalMineExploitStats.state_01);
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        state_02_button = obj_introduce.transform.GetChild(4).GetComponent<Button>();
        state_02_button.onClick.AddListener(delegate
        {
            coalMineStateChange(state_02_button.gameObject, CoalMineExploitStats.state_02);
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        state_03_button = obj_introduce.transform.GetChild(5).GetComponent<Button>();
        state_03_button.onClick.AddListener(delegate
        {
            coalMineStateChange(state_03_button.gameObject, CoalMineExploitStats.state_03);
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        state_04_button = obj_introduce.transform.GetChild(6).GetComponent<Button>();
        state_04_button.onClick.AddListener(delegate
        {
            coalMineStateChange(state_04_button.gameObject, CoalMineExploitStats.state_04);
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        state_05_button = obj_introduce.transform.GetChild(7).GetComponent<Button>();
        state_05_button.onClick.AddListener(delegate
        {
            coalMineStateChange(state_05_button.gameObject, CoalMineExploitStats.state_05);
            GameSoundController._instance.PlayOnClickButtonSound();
        });

        state_Tip = obj_introduce.transform.GetChild(8).gameObject;

        risk_exploit_Text = obj_introduce.transform.GetChild(9).GetChild(0).GetComponent<Text>();
        close_state_IntroduceObj = obj_introduce.transform.GetChild(10).gameObject;

        // Selects state_03 as the default level. It runs last because coalMineStateChange uses
        // state_Tip and UpdateUI uses every widget found above.
        coalMineStateChange(state_03_button.gameObject, CoalMineExploitStats.state_03);
    }
    /// <summary>
    /// 对矿进行购买
    /// </summary>
    private void BuyCoalMineEvent()
    {
        m_controller.CloseAllIntroduce(this);
        GameSoundController._instance.PlayOnClickButtonSound();
        if (obj_introduce != null)
        {
            obj_introduce.SetActive(true);
            obj_introduce_bg.SetActive(true);
        }
        m_controller.BuyCoalMineEvent(this);
    }
    /// <summary>
    /// 购买成功
    /// </summary>
    public void BuySuccess()
    {
        // ifHadBuy is set alongside ifhasBuy and survives later sales, which changes the rebuy
        // price in the controller.
        ifHadBuy = true;
        ifhasBuy = true;
        UpdateUI();
    }
    /// <summary>
    /// 处理卖矿
    /// </summary>
    private void SaleCoalMinEvent()
    {
        m_controller.CloseAllIntroduce(this);
        GameSoundController._instance.PlayOnClickButtonSound();
        if (obj_introduce != null)
        {
            obj_introduce.SetActive(true);
            obj_introduce_bg.SetActive(true);
        }
        m_controller.SaleCoalMineEvent(this);
    }
    /// <summary>
    /// 出售成功
    /// </summary>
    public void SaleSuccess()
    {
        // Only ownership is cleared; ifHadBuy stays set.
        ifhasBuy = false;
        UpdateUI();
    }
    /// <summary>
    /// 进入下一年
    /// </summary>
    /// <param name="m_Player"></param>
    public void NextYear(Player m_Player, int new_price)
    {
        m_CoalMineData.NextYear(new_price);
        UpdateUI();
    }
    /// <summary>
    /// 年收入
    /// </summary>
    public long Income(Player m_player, int price)
    {
        //先产生随机事件：小煤：停产，大矿：炸掉开发度降低3级
        if (m_CoalMineData.RiskEvent(m_controller.GetCoalMineCoalRisk()))
        {
            // The event text is a format string whose placeholder receives the coal or petroleum
            // name, depending on the player's flag.
            if (m_CoalMineData.m_CoalMine_Event != null)
            {
                string message = string.Empty;
                if (m_player.tag_turnCoalToPetroleum)
                {
                    message = string.Format(m_CoalMineData.m_CoalMine_Event.event_description, m_CoalMineData.petroleumName);
                }
                else
                {
                    message = string.Format(m_CoalMineData.m_CoalMine_Event.event_description, m_CoalMineData.name);
                }

                // A mine the event closed is also reported to the controller, which records only
                // the first closure.
                if (m_CoalMineData.m_state == CoalMineStats.close)
                {
                    m_controller.FirstCoalCloseRecord(this);
                    GameHintController._instance.ShowBBCIncome(message, BBCHint.BBC_CoalMineClose, false);
                }
                else
                {
                    GameHintController._instance.ShowBBCIncome(message, BBCHint.BBC_Normal, false);
                }

            }
            // An event year adds no income and skips the achievement checks, so the high-exploit
            // streak neither grows nor resets.
            return 0;
        }
        else
        {
            long tmp_Income = m_CoalMineData.Income(price);
            m_player.money += tmp_Income;
            // The achievement checks run only in years with income.
            HightExploitAchievement();
            ExploitOverAchievement();
            return tmp_Income;
        }
    }
    /// <summary>
    /// 显示或者隐藏大矿详细介绍
    /// </summary>
    public void SwitchShowState()
    {
        m_controller.CloseAllIntroduce(this);
        GameSoundController._instance.PlayOnClickButtonSound();
        if (obj_introduce != null)
        {
            if (obj_introduce.activeSelf)
            {
                obj_introduce.SetActive(false);
                obj_introduce_bg.SetActive(false);
            }
            else
            {
                obj_introduce.SetActive(true);
                obj_introduce_bg.SetActive(true);
            }

        }
    }
    /// <summary>
    /// 关闭属于自己的详情页
    /// </summary>
    public void CloseMyIntroduce()
    {
        if (obj_introduce != null)
        {
            obj_introduce.SetActive(false);
            obj_introduce_bg.SetActive(false);
        }
    }
    /// <summary>
    /// 改变开采度
    /// </summary>
    /// <param name="state">例如5 state_05</param>
    public void coalMineStateChange(GameObject parent_obj, CoalMineExploitStats state)
    {
        m_CoalMineData.ChangeState(state);
        // SetParent keeps the world transform by default, so local position and scale are set
        // again to put the marker at the same spot on every button.
        state_Tip.transform.SetParent(parent_obj.transform);
        state_Tip.transform.localPosition = new Vector3(125, 10, 0);
        state_Tip.transform.localScale = new Vector3(1f, 1f, 1);
        // Redraws so the total risk reflects the new level's risk_K.
        UpdateUI();
    }
    /// <summary>
    /// 返回大矿数据
    /// </summary>
    /// <returns></returns>
    public CoalMineData GetData()
    {
        return m_CoalMineData;
    }
    /// <summary>
    /// 判断是否已经拥有
    /// </summary>
    /// <returns></returns>
    public bool GetIfhasBuy()
    {
        return ifhasBuy;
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
    /// 总体受到的风险程度
    /// </summary>
    /// <param name="risk"></param>
    /// <returns></returns>
    private string GetTotalRiskDescribe(int risk)
    {
        string tmp = string.Format(LanguageController.GetText("tx_code_TotalRisk_01"), risk);
        if (risk <= 0)
        {
            tmp = string.Format(LanguageController.GetText("tx_code_TotalRisk_01"), 0);
        }
        else if (risk >= 1 && risk < 15)
        {
            tmp = string.Format(LanguageController.GetText("tx_code_TotalRisk_02"), risk);
        }
        else if (risk >= 15 && risk < 30)
        {
            tmp = string.Format(LanguageController.GetText("tx_code_TotalRisk_03"), risk);
        }
        else if (risk >= 30 && risk < 45)
        {
            tmp = string.Format(LanguageController.GetText("tx_code_TotalRisk_04"), risk);
        }
        else if (risk >= 45)
        {
            tmp = string.Format(LanguageController.GetText("tx_code_TotalRisk_05"), risk);
        }
        return tmp;
    }
    /// <summary>
    /// 如果煤矿被开采完毕，则触发成就：精明的经理人
    /// </summary>
    public void ExploitOverAchievement()
    {
        if (m_CoalMineData.m_state == CoalMineStats.over)
        {
            AchievementController.Instance.goodManage();
        }
    }
    /// <summary>
    /// 高开采度状态持续5年，则触发成就：你想死啊
    /// </summary>
    public void HightExploitAchievement()
    {
        if (m_CoalMineData.m_state == CoalMineStats.normal)
        {
            if (m_CoalMineData.m_CoalMineExploitStats == CoalMineExploitStats.state_05)
            {
                if (ifHightRiskExploit)
                {
                    ifHightRiskExploit = true;
                    hightRiskExploitYear++;
                    if (hightRiskExploitYear >= 5)
                    {
                        AchievementController.Instance.RiskDanger();
                    }
                }
                else
                {
                    ifHightRiskExploit = true;
                    hightRiskExploitYear = 1;
                }
            }
            else
            {
                ifHightRiskExploit = false;
                hightRiskExploitYear = 0;
            }
        }
        else
        {
            ifHightRiskExploit = false;
            hightRiskExploitYear = 0;
        }
    }
    /// <summary>
    /// 转换金额
    /// </summary>
    /// <param name="money"></param>
    /// <param name="unit"></param>
    /// <returns></returns>
    private string ConvertMoney(long money, long unit)
    {
        float tmp = 0;
        tmp = (float)money / (float)unit;
        tmp = (int)(tmp * 100) / 100f;
        string str = string.Empty;
        if (unit >= 100000000)
        {
            str = LanguageController.GetText("tx_code_unitE");
        }
        else if (unit >= 10000000)
        {
            str = LanguageController.GetText("tx_code_unitT");
        }
        else if (unit >= 1000000)
        {
            str = LanguageController.GetText("tx_code_unitM");
        }
        else if (unit >= 10000)
        {
            str = LanguageController.GetText("tx_code_unitW");
        }
        return tmp + str;
    }
    /// <summary>
    /// 判断是否之前买过
    /// </summary>
    /// <returns></returns>
    public bool GetIfHadBuy()
    {
        return ifHadBuy;
    }
    /// <summary>
    /// 更新五个开采度按钮的状态小覆盖层
    /// </summary>
    private void BannerState(bool isBanner)
    {
        state_01_button.transform.GetChild(1).gameObject.SetActive(isBanner);
        state_02_button.transform.GetChild(1).gameObject.SetActive(isBanner);
        state_03_button.transform.GetChild(1).gameObject.SetActive(isBanner);
        state_04_button.transform.GetChild(1).gameObject.SetActive(isBanner);
        state_05_button.transform.GetChild(1).gameObject.SetActive(isBanner);
    }
    /// <summary>
    /// 废矿处理
    /// </summary>
    private void Closetate(bool isClose)
    {
        close_state_Obj.SetActive(isClose);
        close_state_IntroduceObj.SetActive(isClose);
    }
    /// <summary>
    /// Returns the same flag as GetIfhasBuy.
    /// </summary>
    public bool GetIfHasBuy()
    {
        return ifhasBuy;
    }
    /// <summary>
    /// 煤矿转石油
    /// </summary>
    public void ExChangeCoalAndPetroleum()
    {
        string tmp = m_CoalMineData.name;
        if (GameDataController._instance.m_Player.tag_turnCoalToPetroleum)
        {
            tmp = m_CoalMineData.petroleumName;
        }

        if (ifhasBuy)
        {
            name_Text.text = string.Format("<color=#FFCE87FF>{0}</color>", tmp);
        }
        else
        {
            name_Text.text = string.Format("<color=#FFF4D6FF>{0}</color>", tmp);
        }
    }
}
