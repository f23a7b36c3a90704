/*
 * Drives the film preparation panel. Init resets the state for a new film and rewires each button,
 * removing old listeners first so repeated Init calls never stack handlers. The director and actor
 * buttons reuse the shared BBC_FilmingDeal dialog, whose OK button SetDealOk rebinds to charge a
 * cost and sign. Investment sets investData, which also drives RandomQuality's luck lookup. Once a
 * type, a director, actors and a confirmed investment are all present, StartFilmingEvent starts
 * filming, asking for confirmation first when needed, and locks the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拍摄筹备面板：电影类型、导演、演员和投资金额，齐全后开拍
/// </summary>
public class BBC_FilmingOperating : MonoBehaviour
{
    public Button StartFilming;          //开拍按钮
    public Button btnInvest;             //投资按钮
    public Button btnRandomDirector;     //随机导演按钮
    public Button btnRandomActor;        //随机演员按钮
    public Button btnCreateActor;        //签约新演员按钮
    public Text tx_Invest;               //投资金额
    public Text tx_Director;             //导演名字
    public Text tx_Actors;               //演员名字
    public BBC_FilmDirector director;    //导演
    public BBC_FilmActor actor;          //演员
    /// <summary>
    /// Stays null until InvestEvent or the slider sets it; CancelInvest clears it again.
    /// </summary>
    public InvestData investData;        //投资数据  null则未投资
    /// <summary>
    /// Passed to RandomActor so no actor is picked twice, and checked for at least one entry before
    /// filming.
    /// </summary>
    private List<ActorData> usedActorsData = new List<ActorData>();    //已选用的演员
    private Player m_Player;
    private BBC_FilmingTip m_FilmingTip;
    private BBC_FilmingDeal m_FilmingDeal;
    private ToggleController toggleController;
    private BBC_Filming m_Filming;

    public void Init(Player m_Player, BBC_FilmingTip tip, BBC_FilmingDeal deal, ToggleController toggleController, BBC_Filming filming)
    {
        this.m_Player = m_Player;
        m_FilmingTip = tip;
        m_FilmingDeal = deal;
        this.toggleController = toggleController;
        m_Filming = filming;
        // Clearing these together with the director lets each new film start from nothing.
        investData = null;
        usedActorsData.Clear();
        director.ResetData();
        toggleController.ResetSelect();
        tx_Invest.text = string.Empty;
        tx_Director.text = string.Empty;
        tx_Actors.text = string.Empty;
        // Undoes the lock that StartFilmingConfirm applies.
        SetBtnsInteractable(true);
        //70岁时新建电影前弹出的确认框，确定后关闭
        m_FilmingDeal.gameObject.SetActive(false);

        btnInvest.onClick.RemoveAllListeners();
        btnInvest.onClick.AddListener(() => {
            InvestEvent();
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        btnRandomDirector.onClick.RemoveAllListeners();
        btnRandomDirector.onClick.AddListener(() => {
            m_FilmingDeal.Init(director);
            // The director is chosen only when OK is pressed and the money suffices. The quality
            // is rolled at that moment from the current investData.
            SetDealOk(director.CalcRandomDirectorCost(), () => {
                tx_Director.text = director.RandomDirector(RandomQuality()).name;
            });
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        btnRandomActor.onClick.RemoveAllListeners();
        btnRandomActor.onClick.AddListener(() => {
            m_FilmingDeal.Init(actor, ActorOperating.Random);
            SetDealOk(actor.CalcRandomActorCost(), () => AddActor(actor.RandomActor(RandomQuality(), usedActorsData)));
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        btnCreateActor.onClick.RemoveAllListeners();
        btnCreateActor.onClick.AddListener(() => {
            m_FilmingDeal.Init(actor, ActorOperating.Create);
            // Charges the create cost but uses the same RandomActor pick, passing string.Empty
            // instead of a rolled quality.
            SetDealOk(actor.CalcCreateActorCost(), () => AddActor(actor.RandomActor(string.Empty, usedActorsData)));
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        StartFilming.onClick.RemoveAllListeners();
        StartFilming.onClick.AddListener(StartFilmingEvent);
    }

    public List<ActorData> GetUsedActorsData()
    {
        return usedActorsData;
    }

    //投资：弹出投资档位滑动条，确定后扣钱
    private void InvestEvent()
    {
        // Defaults to the first investment tier, so investData is set while the dialog is open.
        investData = new List<InvestData>(GameDataController.m_InvestDataDic.Values)[0];
        // The maximum is count minus 1, so every slider value maps to a valid index in
        // UpdateInvestNum.
        m_FilmingDeal.InVestSlider.maxValue = GameDataController.m_InvestDataDic.Count - 1;
        m_FilmingDeal.gameObject.SetActive(true);
        m_FilmingDeal.InitInvest(this, m_Player);
        m_FilmingDeal.InvestBtn.onClick.AddListener(() => {
            // Disabling btnInvest marks the investment as confirmed, which StartFilmingEvent
            // requires.
            btnInvest.interactable = false;
            tx_Invest.text = investData.investNum.ToString("N0");
        });
    }

    //滑动条选择投资档位  0档对应 tx_code_investData1
    public void UpdateInvestNum(Slider slider, Text text)
    {
        // Example: a slider value of 2 picks the third tier and shows the text
        // tx_code_investData3.
        int index = (int)slider.value;
        investData = new List<InvestData>(GameDataController.m_InvestDataDic.Values)[index];
        text.text = LanguageController.GetText("tx_code_investData" + (index + 1));
    }

    //取消投资
    public void CancelInvest()
    {
        investData = null;
    }

    //确认框的确定：钱够则扣钱并签约，不够则提示
    private void SetDealOk(long cost, UnityEngine.Events.UnityAction sign)
    {
        // Every deal shares this dialog, so its handlers are replaced each time to carry this cost
        // and action.
        m_FilmingDeal.OkButton.onClick.RemoveAllListeners();
        m_FilmingDeal.OkButton.onClick.AddListener(() => {
            m_FilmingDeal.gameObject.SetActive(false);
            // The money is checked only when OK is pressed, so anything spent before then is taken
            // into account.
            if (m_Player.money >= cost)
            {
                m_Player.money -= cost;
                sign();
                GameSoundController._instance.PlayCostMoneySound();
            }
            else
            {
                m_FilmingTip.gameObject.SetActive(true);
                m_FilmingTip.Init(TipType.NotEnoughMoney);
                GameSoundController._instance.PlayOnClickButtonFailedSound();
            }
        });
        m_FilmingDeal.cancelButton.onClick.RemoveAllListeners();
        m_FilmingDeal.cancelButton.onClick.AddListener(() => {
            m_FilmingDeal.gameObject.SetActive(false);
            GameSoundController._instance.PlayOnClickButtonCloseSound();
        });
    }

    //加入演员  演员都已选用时不加
    private void AddActor(ActorData data)
    {
        // RandomActor returns null once no unused actor remains.
        if (data == null)
        {
            return;
        }
        usedActorsData.Add(data);
        List<string> names = new List<string>();
        foreach (ActorData item in usedActorsData)
        {
            names.Add(item.name);
        }
        // The names are rebuilt from the whole list and joined with 、.
        tx_Actors.text = string.Join("、", names.ToArray());
    }

    /// <summary>
    /// 按投资的运气值（未投资时为1）在运气表中按权重随机导演或演员的品质
    /// </summary>
    private string RandomQuality()
    {
        // Without an investment, the luck row with key 1 is used.
        LuckNumData luck = GameDataController.m_LuckyNumDataDic[investData == null ? 1 : investData.luckyNum];
        int[] weights = { luck.white, luck.green, luck.blue, luck.purple, luck.origin };
        string[] qualities = { "white", "green", "blue", "purple", "origin" };
        int all = 0;
        foreach (int weight in weights)
        {
            all += weight;
        }
        // Example: weights 50, 30, 15, 4 and 1 sum to 100. A roll of 87 passes white (87 becomes
        // 37) and green (37 becomes 7), then lands in blue because 7 < 15.
        int roll = Random.Range(0, all);
        for (int i = 0; i < weights.Length; i++)
        {
            if (roll < weights[i])
            {
                return qualities[i];
            }
            roll -= weights[i];
        }
        // Reached when all weights are 0: Random.Range(0, 0) returns 0, no weight exceeds it, so
        // white is returned.
        return qualities[0];
    }

    //开拍：类型、导演、演员和投资都有才能开拍
    private void StartFilmingEvent()
    {
        // A btnInvest that is still interactable means the investment was never confirmed, so
        // filming is refused.
        if (toggleController.m_SelectedTogglesDic.Count == 0 || director.GetData() == null || usedActorsData.Count == 0 || investData == null || btnInvest.interactable)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        GameSoundController._instance.PlayOnClickButtonSound();
        // When no tip is needed, filming starts at once; otherwise the shared dialog asks first.
        if (!m_FilmingDeal.GetIfNeedTip())
        {
            StartFilmingConfirm();
            return;
        }
        m_FilmingDeal.Init(DealType.askconfirm);
        m_FilmingDeal.OkButton.onClick.RemoveAllListeners();
        m_FilmingDeal.OkButton.onClick.AddListener(() => {
            m_FilmingDeal.gameObject.SetActive(false);
            StartFilmingConfirm();
        });
        m_FilmingDeal.cancelButton.onClick.RemoveAllListeners();
        m_FilmingDeal.cancelButton.onClick.AddListener(() => {
            m_FilmingDeal.gameObject.SetActive(false);
            GameSoundController._instance.PlayOnClickButtonCloseSound();
        });
    }

    //确定开拍：按所选类型之一随机片名
    private void StartFilmingConfirm()
    {
        List<FilmingType> types = m_Filming.GetBBC_FilmingController().GetSelectFilmType();
        // One selected type is picked at random, then a film name from that type's list.
        List<string> names = GameDataController.m_FilmTypeToName[types[Random.Range(0, types.Count)]];
        m_Filming.filmName = names[Random.Range(0, names.Count)];
        // After this the toggles and buttons stay locked until the next Init.
        m_Filming.SetIfStartFilming(true);
        toggleController.SetInteractable(false);
        SetBtnsInteractable(false);
    }

    private void SetBtnsInteractable(bool state)
    {
        StartFilming.interactable = state;
        btnInvest.interactable = state;
        btnRandomDirector.interactable = state;
        btnRandomActor.interactable = state;
        btnCreateActor.interactable = state;
    }

    //电影拍摄完成后  不能再开拍
    public void UpdateFilmFinishUI()
    {
        // Hides the start button once the film is finished.
        StartFilming.gameObject.SetActive(false);
    }
}
