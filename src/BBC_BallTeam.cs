/*
 * Drives one ball team's row in a team list and its linked detail panel, keeping both in step with
 * one BallTeamData record. Init must run first: it binds the controller, the data and the panel,
 * takes the five stat texts, their plus buttons and the value text from fixed child positions of
 * the panel, then draws the row and the radar chart. Buy, sell and upgrade requests go to the
 * controller, which calls back BuySuccess, SaleSuccess or AddBallTeamStats to change state here.
 * NextYear and Income, called from outside, advance the data, record a first championship won
 * while owned, and pay the player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class BBC_BallTeam : MonoBehaviour
{
    public Text leagueName_Text;
    public Text name_Text;
    public Text numTip_Text;
    public Text num_Text;
    public GameObject champion_Obj;
    public Text champion_Text;
    /// <summary>
    /// Index 0 is the row background when the team is not owned and index 1 when it is, so the list
    /// needs at least two sprites.
    /// </summary>
    public List<Sprite> bg_Image_sprite = new List<Sprite>();
    public Button buy_Button;
    public Button sale_Button;
    public Image bg_Image;

    private Text coach_data_01_Text;
    private Text attack_data_02_Text;
    private Text midfield_data_03_Text;
    private Text defense_data_04_Text;
    private Text environment_data_05_Text;
    private Text value_Text;

    /// <summary>
    /// Holds the five plus buttons in the order coach, attack, midfield, defense, environment. That
    /// order is relied on by the (TeamStats)i cast in InitDataUI and by the fixed indexes 0 to 4 in
    /// RefresAllAddBtnState.
    /// </summary>
    private List<Button> add_Btn_List = new List<Button>();

    private BBC_BallTeamController m_controller;
    private GameObject obj_introduce;
    public GameObject obj_introduce_bg;
    private RadarMapExample m_RadarMapExample;
    private IList<RMExampleData> radarfour = new List<RMExampleData>();

    private BallTeamData m_BallTeamData = new BallTeamData();

    /// <summary>
    /// ifhasBuy tracks current ownership and is cleared on sale. ifHadBuy is set on the first
    /// purchase and is never cleared here, so it answers "was this team ever bought".
    /// </summary>
    private bool ifhasBuy = false;
    private bool ifHadBuy = false;

    /// <summary>
    /// When true, a plus click goes through the continuous upgrade path, and failed rolls show no
    /// failure tip. UpdateUI resets it to false whenever the owned view is drawn.
    /// </summary>
    public bool tag_continuouslyUpGrade = false;

    private BBC_Team_Introduce m_BBC_Team_Introduce;

    /// <summary>
    /// Ensures a championship is recorded and rewarded only once per Init, even if the team
    /// finishes first in later years.
    /// </summary>
    private bool isFirstChampion = true;

    /// <summary>
    /// Also used as the divisor that turns stats into radar values, and as the stat at which a plus
    /// button hides.
    /// </summary>
    private int MaxValue = 10;//强化上线

    /// <summary>
    /// The order matters: InitDataUI must fill the text fields and the button list before UpdateUI
    /// and RefreshData read them. The introduce component gets this team before its own UpdateUI
    /// runs.
    /// </summary>
    public void Init(BBC_BallTeamController m_controller, GameObject introduce,
        BallTeamData t_BallTeamData)
    {
        isFirstChampion = true;

        this.m_controller = m_controller;
        m_BallTeamData = t_BallTeamData;
        obj_introduce = introduce;
        m_RadarMapExample = obj_introduce.GetComponent<RadarMapExample>();
        m_RadarMapExample.RadarMap1.gameObject.SetActive(true);

        m_BBC_Team_Introduce = obj_introduce.GetComponent<BBC_Team_Introduce>();
        m_BBC_Team_Introduce.m_BBC_BallTeam = this;
        m_BBC_Team_Introduce.UpdateUI();
        add_Btn_List.Clear();

        InitDataUI();
        UpdateUI();
        RefreshData();
        buy_Button.onClick.AddListener(BuyTeamEvent);
        sale_Button.onClick.AddListener(SaleTeamEvent);
    }

    /// <summary>
    /// Asks the controller to close introduce panels, passing this team, then flips this panel and
    /// its backdrop together, so the two stay in the same state.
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

    public void CloseMyIntroduce()
    {
        if (obj_introduce != null)
        {
            obj_introduce.SetActive(false);
            obj_introduce_bg.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the five stats as text, then rebuilds the radar list with each stat divided by
    /// MaxValue. For example, an attack of 7 becomes 0.7 on the chart.
    /// </summary>
    public void RefreshData()
    {
        coach_data_01_Text.text = m_BallTeamData.coach_data_01.ToString();
        attack_data_02_Text.text = m_BallTeamData.attack_data_02.ToString();
        midfield_data_03_Text.text = m_BallTeamData.midfield_data_03.ToString();
        defense_data_04_Text.text = m_BallTeamData.defense_data_04.ToString();
        environment_data_05_Text.text = m_BallTeamData.environment_data_05.ToString();
        radarfour = new List<RMExampleData> {
            new RMExampleData(m_BallTeamData.coach_data_01 / MaxValue),
            new RMExampleData(m_BallTeamData.attack_data_02 / MaxValue),
            new RMExampleData(m_BallTeamData.midfield_data_03 / MaxValue),
            new RMExampleData(m_BallTeamData.defense_data_04 / MaxValue),
            new RMExampleData(m_BallTeamData.environment_data_05 / MaxValue)
        };
        m_RadarMapExample.Init(radarfour);
    }

    public int GetChampion_Num()
    {
        return m_BallTeamData.champion_Num;
    }

    /// <summary>
    /// The format "{0:0,0}" adds group separators, e.g. 1234567 shows as 1,234,567 under a comma
    /// culture. Owned and unowned views differ in text colour, background sprite, which of buy and
    /// sell is visible, and whether the mode button and plus buttons appear.
    /// </summary>
    public void UpdateUI()
    {
        value_Text.text = string.Format("{0:0,0}", m_BallTeamData.buyMoney);
        if (ifhasBuy)
        {
            bg_Image.sprite = bg_Image_sprite[1];
            leagueName_Text.text = string.Format("<color=#FFCE87FF>{0}</color>", m_BallTeamData.league_Name);
            name_Text.text = string.Format("<color=#FFCE87FF>{0}</color>", m_BallTeamData.teamName);
            num_Text.text = string.Format("<color=#FFCE87FF>{0}</color>", m_BallTeamData.champion_Num);
            numTip_Text.text = LanguageController.GetText("tx_code_numTip_Buy");

            buy_Button.gameObject.SetActive(false);
            sale_Button.gameObject.SetActive(true);

            tag_continuouslyUpGrade = false;

            m_BBC_Team_Introduce.objBtnModeChange.SetActive(true);
            m_BBC_Team_Introduce.UpdateUI();
            SwitchAddBtnState(true);

            // A champion_Num of 1 replaces the league name and number block with the champion
            // banner. Any other value restores them.
            if (m_BallTeamData.champion_Num == 1)
            {
                leagueName_Text.gameObject.SetActive(false);
                num_Text.transform.parent.gameObject.SetActive(false);
                champion_Obj.SetActive(true);
                champion_Obj.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                champion_Text.text = string.Format(LanguageController.GetText("tx_code_champion_Buy"), m_BallTeamData.league_Name);
            }
            else
            {
                leagueName_Text.gameObject.SetActive(true);
                num_Text.transform.parent.gameObject.SetActive(true);
                champion_Obj.SetActive(false);
            }
        }
        else
        {
            bg_Image.sprite = bg_Image_sprite[0];

            leagueName_Text.text = string.Format("<color=#FFF4D6FF>{0}</color>", m_BallTeamData.league_Name);
            name_Text.text = string.Format("<color=#FFF4D6FF>{0}</color>", m_BallTeamData.teamName);
            num_Text.text = string.Format("<color=#FFF4D6FF>{0}</color>", m_BallTeamData.champion_Num);
            numTip_Text.text = LanguageController.GetText("tx_code_numTip_NotBuy");

            buy_Button.gameObject.SetActive(true);
            sale_Button.gameObject.SetActive(false);

            m_BBC_Team_Introduce.objBtnModeChange.SetActive(false);
            SwitchAddBtnState(false);

            if (m_BallTeamData.champion_Num == 1)
            {
                leagueName_Text.gameObject.SetActive(false);
                num_Text.transform.parent.gameObject.SetActive(false);
                champion_Obj.SetActive(true);
                // In the unowned view the banner is tinted to roughly (0.64, 0.565, 0.565),
                // against full white in the owned view.
                champion_Obj.GetComponent<Image>().color = new Color(0.64f, 144f / 255f, 144f / 255f, 1f);
                champion_Text.text = string.Format(LanguageController.GetText("tx_code_champion_NotBuy"), m_BallTeamData.league_Name);
            }
            else
            {
                leagueName_Text.gameObject.SetActive(true);
                num_Text.transform.parent.gameObject.SetActive(true);
                champion_Obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Lets the data record recompute buyMoney, then shows it. It is called after each successful
    /// upgrade so the price follows the stats.
    /// </summary>
    public void UpdateTeamValue()
    {
        m_BallTeamData.UpdateTeamValue();
        value_Text.text = string.Format("{0:0,0}", m_BallTeamData.buyMoney);
    }

    /// <summary>
    /// The panel is opened before the controller handles the purchase, so the team's details are on
    /// screen while the purchase is handled. The row itself only changes once BuySuccess is called.
    /// </summary>
    private void BuyTeamEvent()
    {
        m_controller.CloseAllIntroduce(this);
        GameSoundController._instance.PlayOnClickButtonSound();
        if (obj_introduce != null)
        {
            obj_introduce.SetActive(true);
            obj_introduce_bg.SetActive(true);
        }
        m_controller.BuyTeamEvent(this);
    }

    /// <summary>
    /// Sets both ownership flags, then redraws in the owned view.
    /// </summary>
    public void BuySuccess()
    {
        ifHadBuy = true;
        ifhasBuy = true;
        UpdateUI();
    }

    private void SaleTeamEvent()
    {
        m_controller.CloseAllIntroduce(this);
        GameSoundController._instance.PlayOnClickButtonSound();
        if (obj_introduce != null)
        {
            obj_introduce.SetActive(true);
            obj_introduce_bg.SetActive(true);
        }
        m_controller.SaleTeamEvent(this);
    }

    /// <summary>
    /// Only the current ownership flag is cleared, so GetIfHadBuy stays true after a sale.
    /// </summary>
    public void SaleSuccess()
    {
        ifhasBuy = false;
        UpdateUI();
    }

    /// <summary>
    /// Picks the largest unit the amount reaches and keeps the whole number of that unit. For
    /// example, 250,000,000 gives "2" plus the tx_code_unitE text, and 35,000,000 gives "3" plus
    /// tx_code_unitT. Below 10000, neither digits nor a unit are set.
    /// </summary>
    private string GetStringMoney(long money)
    {
        string longStr = string.Empty;
        string unitStr = string.Empty;
        if (money >= 100000000)
        {
            longStr = (int)(money / 100000000) + string.Empty;
            unitStr = LanguageController.GetText("tx_code_unitE");
        }
        else if (money >= 10000000)
        {
            longStr = (int)(money / 10000000) + string.Empty;
            unitStr = LanguageController.GetText("tx_code_unitT");
        }
        else if (money >= 1000000)
        {
            longStr = (int)(money / 1000000) + string.Empty;
            unitStr = LanguageController.GetText("tx_code_unitM");
        }
        else if (money >= 10000)
        {
            longStr = (int)(money / 10000) + string.Empty;
            unitStr = LanguageController.GetText("tx_code_unitW");
        }
        return (longStr + unitStr);
    }

    #region AddBtn Events

    /// <summary>
    /// Assumes the panel has children 1 to 5, each with a Text at child 0 and a plus Button at
    /// child 1, and a value Text at child 6, child 0. Each button's click raises its own stat and
    /// plays the click sound.
    /// </summary>
    private void InitDataUI()
    {
        coach_data_01_Text = obj_introduce.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        Button add_Btn_01 = obj_introduce.transform.GetChild(1).GetChild(1).GetComponent<Button>();
        add_Btn_01.onClick.AddListener(() =>
        {
            AddBallTeamStatsEvent(TeamStats.coach_data_01);
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        add_Btn_List.Add(add_Btn_01);

        attack_data_02_Text = obj_introduce.transform.GetChild(2).GetChild(0).GetComponent<Text>();
        Button add_Btn_02 = obj_introduce.transform.GetChild(2).GetChild(1).GetComponent<Button>();
        add_Btn_02.onClick.AddListener(() =>
        {
            AddBallTeamStatsEvent(TeamStats.attack_data_02);
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        add_Btn_List.Add(add_Btn_02);

        midfield_data_03_Text = obj_introduce.transform.GetChild(3).GetChild(0).GetComponent<Text>();
        Button add_Btn_03 = obj_introduce.transform.GetChild(3).GetChild(1).GetComponent<Button>();
        add_Btn_03.onClick.AddListener(() =>
        {
            AddBallTeamStatsEvent(TeamStats.midfield_data_03);
            GameSoundController._instance.PlayOnClickButtonSound();
        });

        add_Btn_List.Add(add_Btn_03);

        defense_data_04_Text = obj_introduce.transform.GetChild(4).GetChild(0).GetComponent<Text>();
        Button add_Btn_04 = obj_introduce.transform.GetChild(4).GetChild(1).GetComponent<Button>();
        add_Btn_04.onClick.AddListener(() =>
        {
            AddBallTeamStatsEvent(TeamStats.defense_data_04);
            GameSoundController._instance.PlayOnClickButtonSound();
        });

        add_Btn_List.Add(add_Btn_04);

        environment_data_05_Text = obj_introduce.transform.GetChild(5).GetChild(0).GetComponent<Text>();
        Button add_Btn_05 = obj_introduce.transform.GetChild(5).GetChild(1).GetComponent<Button>();
        add_Btn_05.onClick.AddListener(() =>
        {
            AddBallTeamStatsEvent(TeamStats.environment_data_05);
            GameSoundController._instance.PlayOnClickButtonSound();
        });

        add_Btn_List.Add(add_Btn_05);

        value_Text = obj_introduce.transform.GetChild(6).GetChild(0).GetComponent<Text>();

        //长按加号连续升级
        for (int i = 0; i < add_Btn_List.Count; ++i)
        {
            add_Btn_List[i].GetComponent<LongPressEventTrigger>().Init(this, (TeamStats)i);
        }
    }

    /// <summary>
    /// Continuous mode checks with the controller whether an upgrade is allowed before calling
    /// ContinuousUpTeamStats. Otherwise the single upgrade request goes through UpTeamStatsEvent.
    /// </summary>
    public void AddBallTeamStatsEvent(TeamStats teamStats)
    {
        if (tag_continuouslyUpGrade)
        {
            UpTeamContinously(this, teamStats);
        }
        else
        {
            m_controller.UpTeamStatsEvent(this, teamStats);
        }
    }

    private void UpTeamContinously(BBC_BallTeam t_BallTeam, TeamStats teamStats)
    {
        if (m_controller.ifCanUpTeamStats())
        {
            m_controller.ContinuousUpTeamStats(this, teamStats);
        }
    }

    /// <summary>
    /// Upgrades on long press go straight to UpTeamStats, but only while the controller's
    /// ifNeedTip_UP is false.
    /// </summary>
    public void LongPressAddBallTeamStatsEvent(TeamStats teamStats)
    {
        if (!m_controller.ifNeedTip_UP)
        {
            m_controller.UpTeamStats(this, teamStats);
        }
    }

    /// <summary>
    /// Rolls for the chosen stat. On success it keeps the old value, adds one, hides the plus
    /// button if the cap is reached, reprices the team and reports the old and new values, e.g.
    /// attack 4 becomes 5. It returns whether a raise happened. Every path ends in RefreshData, so
    /// texts and radar are redrawn even after a failed roll.
    /// </summary>
    public bool AddBallTeamStats(TeamStats teamStats)
    {
        float tempValue = 0f;
        bool tempUp = false;
        switch (teamStats)
        {
            case TeamStats.coach_data_01:
                if (WhetherUp(m_BallTeamData.coach_data_01))
                {
                    tempValue = m_BallTeamData.coach_data_01;
                    m_BallTeamData.coach_data_01 = TeamStatsUp(m_BallTeamData.coach_data_01);
                    RefresAddBtnState(0, m_BallTeamData.coach_data_01);
                    UpdateTeamValue();
                    m_controller.UpResultTip(true, tempValue, m_BallTeamData.coach_data_01, TeamStats.coach_data_01);
                    tempUp = true;
                }
                else
                {
					// In continuous mode a failed roll stays silent, so repeated attempts do not
					// show a tip each time.
					if(!tag_continuouslyUpGrade)
					{
						m_controller.UpResultTip(false, 0, 0, TeamStats.coach_data_01);
					}
                }
                break;
            case TeamStats.attack_data_02:
                if (WhetherUp(m_BallTeamData.attack_data_02))
                {
                    tempValue = m_BallTeamData.attack_data_02;
                    m_BallTeamData.attack_data_02 = TeamStatsUp(m_BallTeamData.attack_data_02);
                    RefresAddBtnState(1, m_BallTeamData.attack_data_02);
                    UpdateTeamValue();
                    m_controller.UpResultTip(true, tempValue, m_BallTeamData.attack_data_02, TeamStats.attack_data_02);
                    tempUp = true;
                }
                else
                {
					if(!tag_continuouslyUpGrade)
					{
						m_controller.UpResultTip(false, 0, 0, TeamStats.coach_data_01);
					}
                }
                break;
            case TeamStats.midfield_data_03:
                if (WhetherUp(m_BallTeamData.midfield_data_03))
                {
                    tempValue = m_BallTeamData.midfield_data_03;
                    m_BallTeamData.midfield_data_03 = TeamStatsUp(m_BallTeamData.midfield_data_03);
                    RefresAddBtnState(2, m_BallTeamData.midfield_data_03);
                    UpdateTeamValue();
                    m_controller.UpResultTip(true, tempValue, m_BallTeamData.midfield_data_03, TeamStats.midfield_data_03);
                    tempUp = true;
                }
                else
                {
					if(!tag_continuouslyUpGrade)
					{
						m_controller.UpResultTip(false, 0, 0, TeamStats.coach_data_01);
					}
                }
                break;
            case TeamStats.defense_data_04:
                if (WhetherUp(m_BallTeamData.defense_data_04))
                {
                    tempValue = m_BallTeamData.defense_data_04;
                    m_BallTeamData.defense_data_04 = TeamStatsUp(m_BallTeamData.defense_data_04);
                    RefresAddBtnState(3, m_BallTeamData.defense_data_04);
                    UpdateTeamValue();
                    m_controller.UpResultTip(true, tempValue, m_BallTeamData.defense_data_04, TeamStats.defense_data_04);
                    tempUp = true;
                }
                else
                {
					if(!tag_continuouslyUpGrade)
					{
						m_controller.UpResultTip(false, 0, 0, TeamStats.coach_data_01);
					}
                }
                break;
            case TeamStats.environment_data_05:
                if (WhetherUp(m_BallTeamData.environment_data_05))
                {
                    tempValue = m_BallTeamData.environment_data_05;
                    m_BallTeamData.environment_data_05 = TeamStatsUp(m_BallTeamData.environment_data_05);
                    RefresAddBtnState(4, m_BallTeamData.environment_data_05);
                    UpdateTeamValue();
                    m_controller.UpResultTip(true, tempValue, m_BallTeamData.environment_data_05, TeamStats.environment_data_05);
                    tempUp = true;
                }
                else
                {
					if(!tag_continuouslyUpGrade)
					{
						m_controller.UpResultTip(false, 0, 0, TeamStats.coach_data_01);
					}
                }
                break;
            default:
                tempUp = false;
                break;
        }

        RefreshData();
        return tempUp;
    }

    /// <summary>
    /// Only stats strictly between 0 and MaxValue can roll. A stat of 3 reads upRateList[2].
    /// Random.Range(0, 100) gives 0 to 99, and the test uses &lt;=, so a rate of 30 succeeds on 31
    /// of the 100 outcomes. Stats of 0 or 10 always fail.
    /// </summary>
    private bool WhetherUp(float soureStats)
    {
        bool up = false;
        if (soureStats < MaxValue && soureStats > 0)
        {
            int upRate = m_BallTeamData.upRateList[(int)soureStats - 1];
            int randomNum = UnityEngine.Random.Range(0, 100);
            if (randomNum <= upRate)
            {
                up = true;
            }
            else
            {
                up = false;
            }
        }
        return up;
    }

    /// <summary>
    /// Uses the same range guard as WhetherUp, so a stat at MaxValue or at 0 comes back unchanged.
    /// </summary>
    private float TeamStatsUp(float soureStats)
    {
        float backStats = soureStats;
        if (soureStats < MaxValue && soureStats > 0)
        {
            backStats = soureStats + 1;
        }
        return backStats;
    }

    /// <summary>
    /// Hiding affects every plus button. Showing them is followed by a per-stat refresh, so stats
    /// already at the cap keep their buttons hidden.
    /// </summary>
    private void SwitchAddBtnState(bool state)
    {
        for (int i = 0; i < add_Btn_List.Count; ++i)
        {
            add_Btn_List[i].gameObject.SetActive(state);
        }
        if (state == true)
        {
            RefresAllAddBtnState();
        }
    }
    /// <summary>
    /// The button hides only when the value equals MaxValue exactly.
    /// </summary>
    private void RefresAddBtnState(int Num, float value)
    {
        if (value == MaxValue)
        {
            add_Btn_List[Num].gameObject.SetActive(false);
        }
        else
        {
            add_Btn_List[Num].gameObject.SetActive(true);
        }
    }

    private void RefresAllAddBtnState()
    {
        RefresAddBtnState(0, m_BallTeamData.coach_data_01);
        RefresAddBtnState(1, m_BallTeamData.attack_data_02);
        RefresAddBtnState(2, m_BallTeamData.midfield_data_03);
        RefresAddBtnState(3, m_BallTeamData.defense_data_04);
        RefresAddBtnState(4, m_BallTeamData.environment_data_05);
    }

    #endregion

    #region NextYear&&NextMonth

    /// <summary>
    /// The data is advanced before the champion check, so the new year's ranking decides. The
    /// record, hint and achievement are made only for an owned team that finishes first, and only
    /// the first time since Init.
    /// </summary>
    public void NextYear(Player m_Player)
    {
        m_BallTeamData.UpdateNextYear();
        if (ifhasBuy)
        {
            if (m_BallTeamData.champion_Num == 1)
            {
                if (isFirstChampion)
                {
                    isFirstChampion = false;
                    string t_Hint = string.Format(LanguageController.GetText("tx_code_ChampionRecord"), GameDataController.year, m_BallTeamData.teamName, m_BallTeamData.league_Name);
                    m_Player.addPlayerRecord(t_Hint);
                    GameHintController._instance.ShowHintText();
                    ChampionAchievement(m_BallTeamData.league_Name, m_BallTeamData.league_Type);
                }
            }
        }
        UpdateUI();
    }

    /// <summary>
    /// Advert income is scaled by the player's rate only when tag_upBallTeamIncomeRate is set, e.g.
    /// 1000 at 1.5 gives 1500. Convert.ToInt64 rounds to the nearest whole number. Ticket income is
    /// not scaled.
    /// </summary>
    public void Income(Player m_player)
    {
        long t_ADvalue = m_BallTeamData.GetADIncome();
        double t_incomeRate = 1f;
        if (m_player.tag_upBallTeamIncomeRate)
        {
            t_incomeRate = m_player.upBallTeamIncomeRate;
        }
        t_ADvalue = Convert.ToInt64(t_ADvalue * t_incomeRate);
        long t_TicketsValue = m_BallTeamData.GetTicketsIncome();
        string text = string.Format(LanguageController.GetText("tx_code_TeamIncomTip"), new object[]{
            m_BallTeamData.teamName,
            m_BallTeamData.league_Name,
            m_BallTeamData.champion_Num,
            t_ADvalue,
            t_TicketsValue
        });
        string t_Tip = string.Empty;
        // The valuation entry for the team's rank is read at index champion_Num minus 1, so rank 3
        // reads entry 2. Its sign picks the up or down tip, and no tip is shown when it is zero or
        // the player has no such industry.
        if (m_player.ifHasIndustryForAppointment())
        {
            if (m_BallTeamData.result_valuation_list[m_BallTeamData.champion_Num - 1] > 0)
            {
                 t_Tip = LanguageController.GetText("tx_code_resultByChampionUp");
            }
            else if (m_BallTeamData.result_valuation_list[m_BallTeamData.champion_Num - 1] < 0)
            {
                t_Tip = LanguageController.GetText("tx_code_resultByChampionDown");
            }
        }
        
        // The valuation change is applied whether or not a tip was shown. Both incomes are added
        // to the player's money before the combined message is displayed.
        m_player.RefreshIndustryVix(m_BallTeamData.result_valuation_list[m_BallTeamData.champion_Num - 1]);
        m_player.money += t_ADvalue;
        m_player.money += t_TicketsValue;
        GameHintController._instance.ShowBBCIncome(text + t_Tip, BBCHint.BBC_Normal, true);
    }

    public void UpdateNum()
    {
        m_BallTeamData.UpdateChampionNum();
    }
    #endregion

    public BallTeamData GetData()
    {
        return m_BallTeamData;
    }

    /// <summary>
    /// Lets the radar component release its resources when this row is removed.
    /// </summary>
    public void DoDestroy()
    {
        m_RadarMapExample.DoOnDestroy();
    }
    public bool GetIfHadBuy()
    {
        return ifHadBuy;
    }

    /// <summary>
    /// Reports a league win to the achievement system with the league's name and type. NextYear
    /// calls it once per Init.
    /// </summary>
    public void ChampionAchievement(string leagueName,LeagueType league_Type)
    {
        AchievementController.Instance.LeagueChampion(true, leagueName, league_Type);
    }
    public bool GetIfHasBuy()
    {
        return ifhasBuy;
    }
}
