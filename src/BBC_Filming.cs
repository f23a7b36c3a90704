/*
 * Shows one film in a studio's list and computes its yearly box office and income. Init wires the
 * film button, which shows or hides its setup panel, and the delete button, which asks for
 * confirmation through the shared deal dialog. Once filming has started, FilmIncome multiplies six
 * factors into a box office, pays the player and shows a hint. RecordingFinishFilmData then stores
 * the result, reusing the factors and box office that FilmIncome left in the fields.
 * FilmUpdateNextYear switches the item to its finished look from that record. FilmingYear decides
 * when the film counts as finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BBC_Filming : MonoBehaviour
{
    public GameObject filmingbg;
    public GameObject finishbg;
    public Button DestroyBtn;          //拍摄中的删除
    public Text tx_FilmName;    //电影id  未开拍时为 "筹备中"
    public Text tx_FilmName_Final;
    public Text tx_rating;
    public Text tx_boxoffice;
    public BBC_FilmingOperating filmingOperatingObj;
    public string filmName;
    /// <summary>
    /// Set to 1 by Init and raised by FilmingPreparation; IfFinishFilming reports true from 2, so
    /// one FilmingPreparation call is enough to finish a film.
    /// </summary>
    private int FilmingYear;
    public Sprite[] btnbg;           //按钮背景   0-弹出列表样式   1-缩回列表样式
    private ToggleController toggleController;
    private BBC_FilmingHeatController heatController;
    private BBC_FilmingController filmingController;
    private bool ifStartFilming;             //是否已开拍
    public FinishFilmingData m_finishFilmData;             //电影完成数据
    private long m_boxOffice;             //票房

    /// <summary>
    /// Factor fields written by the Calc methods inside CalcFilmBoxOffice; RecordingFinishFilmData
    /// reads the values left by the last FilmIncome call, so it must run after it.
    /// </summary>
    private float directF1;
    private float actorsF2;
    private float performanceF3;
    private float marketMatchF4;

    private Player m_Player;
    public float t_wordofMouth;

    /// <summary>
    /// All scores, the box office and the started flag are zeroed here, so calling Init on a reused
    /// object starts a clean film; the filming parameter is not used.
    /// </summary>
    public void Init(Player m_Player,BBC_FilmingOperating operating, BBC_FilmingTip tip, BBC_FilmingDeal deal, ToggleController toggleController, BBC_Filming filming,BBC_FilmingHeatController heatController, BBC_FilmingController filmingController)
    {
        this.m_Player = m_Player;
        performanceF3 = 0;
        m_boxOffice = 0;
        directF1 = 0;
        actorsF2 = 0;
        marketMatchF4 = 0;
        ifStartFilming = false;
        FilmingYear = 1;
        this.filmingController = filmingController;
        this.heatController = heatController;
        this.toggleController = toggleController;
        tx_FilmName.text = LanguageController.GetText("tx_code_ReadyFilming");
        filmingOperatingObj = operating;
        // Child 1 holds the toggle button's image; btnbg[1] is the style shown while the setup
        // panel is open, matching ChangeOperatingPopup's open branch.
        transform.GetChild(1).GetComponent<Image>().sprite = btnbg[1];
        // Listeners are cleared before adding, so a repeated Init leaves exactly one handler per
        // button.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() => {
            ChangeOperatingPopup();
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        filmingOperatingObj.Init(m_Player,tip, deal, toggleController,this);
        DestroyBtn.onClick.RemoveAllListeners();
        DestroyBtn.onClick.AddListener(() => {
            ResetDealPopup(deal);
            GameSoundController._instance.PlayOnClickButtonSound();
        });
    }

    //点击"拍摄"按钮   按钮上的文字＋类型改变   显示或隐藏拍摄筹备面板
    public void ChangeOperatingPopup()
    {
        if (filmingOperatingObj.gameObject.activeSelf)
        {
            filmingOperatingObj.gameObject.SetActive(false);
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).GetComponent<Image>().sprite = btnbg[0];
        }
        else
        {
            filmingOperatingObj.gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).GetComponent<Image>().sprite = btnbg[1];
        }
    }

    //拍摄影片完成，记录 影片完成后数据 类。 影片ID，影片名字，投资金额，电影类型，导演，选择演员，——总票房，收益，口碑评分
    public void RecordingFinishFilmData(int id)
    {
        FinishFilmingData data = new FinishFilmingData();
        data.ID = id;
        data.name = filmName;
        data.investment_Amount = filmingOperatingObj.investData.investNum;
        // Toggle keys are one-based while FilmingType starts at 0, so key 1 maps to enum value 0;
        // this same "key - 1" mapping is used in every Calc method.
        var keys = new List<int>(toggleController.m_SelectedTogglesDic.Keys);
        List<FilmingType> typelist = new List<FilmingType>();
        foreach (int num_key in keys)
        {
            typelist.Add((FilmingType)(num_key - 1));
        }
        data.filmingTypesList = typelist;
        data.director = filmingOperatingObj.director.GetData();
        data.actorList = filmingOperatingObj.GetUsedActorsData();
        data.boxOffice = m_boxOffice;
        // Income is recomputed with the same formula as in FilmIncome, so it matches the amount
        // paid only while incomesNum is unchanged.
        data.incomes = (long)(m_boxOffice * GameDataController.m_filmingConfigData.incomesNum);
        // Word of mouth is the product of the director, actor and performance factors only; the
        // market, total box office and investment factors leave it unaffected.
        data.wordOfMouth = directF1 * actorsF2 * performanceF3;
        // FormatRating returns a string, which is parsed back to a float here to store a numeric
        // rating.
        data.rating = float.Parse(FormatRating(directF1 * actorsF2 * performanceF3));
        m_finishFilmData = data;
    }

    //评分计算 玩家获得收益
    public void FilmIncome()
    {
        // Nothing is paid until SetIfStartFilming(true) has been called; otherwise only a log line
        // is written.
        if (ifStartFilming)
        {
            // CalcFilmBoxOffice also refreshes every factor field, so the word-of-mouth text below
            // uses the factors from this same call.
            m_boxOffice = CalcFilmBoxOffice();
            long income = (long)(m_boxOffice * GameDataController.m_filmingConfigData.incomesNum);
            string wordOfMouth = FormatWordofMouth(directF1 * actorsF2 * performanceF3);
            // The player's money grows by boxOffice times incomesNum, e.g. a box office of
            // 1,000,000 with incomesNum 0.3 pays 300,000.
            m_Player.money += income;
            string hint_Str = string.Format(LanguageController.GetText("tx_code_FilmIncomes"), filmName, wordOfMouth, FormatBoxOffice(m_boxOffice),
                GetStringMoney(m_boxOffice),GetStringMoney(income));
            GameHintController._instance.ShowBBCIncome(hint_Str, BBCHint.BBC_Normal, true);
        }
        else
        {
            Debug.Log(filmName + "还未开拍");
        }
    }

    //电影第二年开始时更新的内容
    public void FilmUpdateNextYear()
    {
        // Reads m_finishFilmData, so RecordingFinishFilmData must already have run for this film.
        filmingbg.gameObject.SetActive(false);
        tx_FilmName.text = filmName;
        finishbg.gameObject.SetActive(true);
        tx_FilmName_Final.text = filmName;
        tx_rating.text = m_finishFilmData.rating.ToString("f1");
        tx_boxoffice.text = GetStringMoney(m_finishFilmData.boxOffice);
        filmingOperatingObj.UpdateFilmFinishUI();
    }

    private long CalcFilmBoxOffice()
    {
        CalcDirectorF1();
        CalcActorF2();
        CalcExertF3();
        CalcMarketF4();
        // Box office = F1 × F2 × F3 × F4 × F5 × F6, truncated to long; F4 and F6 have no lower
        // bound, so a zero factor gives a zero box office.
        long res = (long)(directF1 * actorsF2 * performanceF3 * marketMatchF4 * CalcMarketF5() * CalcInvesF6());
        // Film types are read through the global controller instance rather than the
        // filmingController field.
        List<FilmingType> list = GameDataController._instance.m_BBC_FilmingController.GetSelectFilmType();
        bool ifUpRateType = false;
        foreach (FilmingType type in list)
        {
            // One Terror, Science or Erotic type among the selected types is enough to scale the
            // whole box office by the player's filmIncomeUpRate.
            if (type == FilmingType.Terror || type == FilmingType.Science || type == FilmingType.Erotic)
            {
                ifUpRateType = true;
                break;
            }
        }
        if (ifUpRateType)
        {
            res = Convert.ToInt64(res * m_Player.filmIncomeUpRate);
        }
        m_boxOffice = res;
        return m_boxOffice;
    }

    //导演分数
    private void CalcDirectorF1()
    {
        float res = 0;
        int num = toggleController.m_SelectedTogglesDic.Count;
        var keys = new List<int>(toggleController.m_SelectedTogglesDic.Keys);
        float avg = 0;
        float all = 0;
        for (int i = 0; i < num; i++)
        {
            // The director's skill for each selected type is summed, then averaged over the number
            // of selected types; at least one type must be selected for the average to be a
            // number.
            all += filmingOperatingObj.director.GetData().DirectorData_Dic[(FilmingType)(keys[i] - 1)];
        }
        avg = all / num;
        // A cubic centred on a skill of 50: with avg 80, (0.8 - 0.5)³ = 0.027, so F1 = directK1 ×
        // 0.027 + directB1; skills below 50 reduce F1, and the result is then kept at no less than
        // 0.01.
        res = GameDataController.m_filmingConfigData.directK1 * Mathf.Pow((avg / 100) - 0.5f, 3) + GameDataController.m_filmingConfigData.directB1;
        directF1 = Mathf.Max(0.01f, res);
    }

    //演员分数
    private void CalcActorF2()
    {
        float res = 0;
        int num = toggleController.m_SelectedTogglesDic.Count;
        var keys = new List<int>(toggleController.m_SelectedTogglesDic.Keys);
        List<ActorData> list = filmingOperatingObj.GetUsedActorsData();
        int actorNum = list.Count;
        float averageActor = 0;
        float all = 0;
        // Each actor is first averaged over the selected types, then those averages are averaged
        // over the actors.
        foreach (ActorData data in list)
        {
            float averageData = 0;
            float allData = 0;
            for (int i = 0; i < num; i++)
            {
                allData += data.ActorData_Dic[(FilmingType)(keys[i] - 1)];
            }
            averageData = allData / num;
            all += averageData;
        }
        averageActor = all / actorNum;
        // More actors scale the average up: with an average of 60, two actors and actorN2 0.1, 60
        // × 1.2 / 100 - 0.5 = 0.22, cubed 0.010648, then times actorK2 plus actorB2, with a floor
        // of 0.01.
        res = GameDataController.m_filmingConfigData.actorK2 * Mathf.Pow(averageActor * (1 + actorNum * GameDataController.m_filmingConfigData.actorN2) / 100 - 0.5f, 3) + GameDataController.m_filmingConfigData.actorB2;
        actorsF2 = Mathf.Max(0.01f, res);
    }

    //表演分数
    private void CalcExertF3()
    {
        // A random performance multiplier between 0.9 and 1.1, drawn anew on each box-office
        // calculation.
        performanceF3 = UnityEngine.Random.Range(0.9f, 1.1f);
    }

    private void CalcMarketF4()
    {
        float res = 0;
        int num = toggleController.m_SelectedTogglesDic.Count;
        var keys = new List<int>(toggleController.m_SelectedTogglesDic.Keys);
        float avg = 0;
        float all = 0;
        for (int i = 0; i < num; i++)
        {
            all += heatController.filmHeatData.FilmHeatDic[(FilmingType)(keys[i] - 1)];
        }
        avg = all / num;
        // Lower average heat raises the base term (matker_MatchB4 + 13 - avg), and the random
        // spread is symmetric around zero; e.g. avg 6.5 draws from -0.5 to 0.5. Unlike F1 and F2,
        // this result is not given a floor.
        res = GameDataController.m_filmingConfigData.matker_MatchK4 * (GameDataController.m_filmingConfigData.matker_MatchB4 + 13 - avg) * (1 + GameDataController.m_filmingConfigData.matker_MatchN4 * UnityEngine.Random.Range((avg / 13) - 1, 1 - (avg / 13)));
        marketMatchF4 = res;
    }
    //票房修正系数5
    private float CalcMarketF5()
    {
        float res = 0;
        // Proportional to the controller's current estimated total box office for the year, with a
        // floor of 0.01.
        res = filmingController.l_totalBoxOffice * GameDataController.m_filmingConfigData.market_modulusN5* GameDataController.m_filmingConfigData.market_modulusK5;
        res = Mathf.Max(0.01f, res);
        return res;
    }
    //投资金额影响系数6
    private float CalcInvesF6()
    {
        float res = 0;
        //投资金额f(z) = N6*z
        res = filmingOperatingObj.investData.investNum * GameDataController.m_filmingConfigData.investN6;
        return res;
    }

    //格式化评分
    public string FormatWordofMouth(float wordofMouth)
    {
        string res = string.Empty;
        // Thresholds are checked from high to low, e.g. 30 fails the test against 42, passes the
        // test against 23 and gives rating2; 5 or less gives rating5.
        if (wordofMouth > 42)
        {
            res = LanguageController.GetText("tx_code_rating1");
        }
        else if (wordofMouth > 23)
        {
            res = LanguageController.GetText("tx_code_rating2");
        }
        else if (wordofMouth > 9)
        {
            res = LanguageController.GetText("tx_code_rating3");
        }
        else if (wordofMouth > 5)
        {
            res = LanguageController.GetText("tx_code_rating4");
        }
        else
        {
            res = LanguageController.GetText("tx_code_rating5");
        }
        return res;
    }

    public string FormatBoxOffice(long boxoffice)
    {
        string res = string.Empty;
        // Box-office bands are checked from high to low: above 20,000,000,000 gives band 1, above
        // 200,000,000 at least band 4, and anything else band 5.
        if (boxoffice > 20000000000)
        {
            res = LanguageController.GetText("tx_code_boxOffice1");
        }
        else if (boxoffice > 5000000000)
        {
            res = LanguageController.GetText("tx_code_boxOffice2");
        }
        else if (boxoffice > 1000000000)
        {
            res = LanguageController.GetText("tx_code_boxOffice3");
        }
        else if (boxoffice > 200000000)
        {
            res = LanguageController.GetText("tx_code_boxOffice4");
        }
        else
        {
            res = LanguageController.GetText("tx_code_boxOffice5");
        }
        return res;
    }

    public string FormatRating(float wordofMouth)
    {
        // Walks m_FilmRatingDic in its enumeration order as ascending thresholds: each key below
        // the input updates the result, an equal key is taken and stops the walk, and the first
        // larger key stops it; an input below the first key keeps 1.1.
        float res = 1.1f;
        foreach (KeyValuePair<float, float> kv in GameDataController.m_FilmRatingDic)
        {
            if (wordofMouth > kv.Key)
            {
                res = kv.Value;
            }else if(wordofMouth < kv.Key)
            {
                break;
            }
            else if(wordofMouth == kv.Key)
            {
                res = kv.Value;
                break;
            }
        }
        return res.ToString();
    }

    //将钱的int转换成string
    private string GetStringMoney(long money)
    {
        string strMoney = string.Empty;
        string letter = string.Empty;
        // At or above 1,000,000,000 the amount is written as whole units of 100,000,000 with the
        // unitE suffix, e.g. 2,350,000,000 gives 23.
        if (money >= 1000000000)
        {
            strMoney = (int)(money / 100000000) + string.Empty;
            letter = LanguageController.GetText("tx_code_unitE");
        }
        else if (money >= 100000000 && money < 1000000000)
        {
            // Between 100,000,000 and 1,000,000,000 the amount is counted in tenths of a unitE:
            // 150,000,000 becomes 15, then "1.5"; 200,000,000 becomes 20, then "2".
            money /= 10000000;
            if (money % 10 == 0)
            {
                strMoney = (money / 10) + string.Empty;
            }
            else
            {
                strMoney = (money / 10f) + string.Empty;
            }
            letter = LanguageController.GetText("tx_code_unitE");
        }
        else if (money >= 10000000)
        {
            strMoney = (int)(money / 10000000) + string.Empty;
            letter = LanguageController.GetText("tx_code_unitT");
        }
        else if (money >= 1000000)
        {
            strMoney = (int)(money / 1000000) + string.Empty;
            letter = LanguageController.GetText("tx_code_unitM");
        }
        else if (money >= 10000)
        {
            strMoney = (int)(money / 10000) + string.Empty;
            letter = LanguageController.GetText("tx_code_unitW");
        }
        else
        {
            // Below 10,000 the plain number is returned with no unit suffix.
            strMoney = money + string.Empty;
        }
        return strMoney + letter;
    }

    public void SetIfStartFilming(bool flag)
    {
        ifStartFilming = flag;
    }

    public BBC_FilmingController GetBBC_FilmingController()
    {
        return filmingController;
    }

    public void FilmingPreparation()
    {
        // Moves the film into its second year, after which IfFinishFilming is true, and shows the
        // preparation text on both the start button and the title.
        FilmingYear++;
        filmingOperatingObj.StartFilming.transform.GetChild(0).GetComponent<Text>().text = LanguageController.GetText("tx_code_FilmingPreparation");
        tx_FilmName.text = LanguageController.GetText("tx_code_FilmingPreparation");
    }

    public bool IfFinishFilming()
    {
        return FilmingYear >= 2 ? true : false;
    }

    public bool IfStartFilming()
    {
        return ifStartFilming;
    }
    public void ResetDealPopup(BBC_FilmingDeal dealObj)
    {

        // The deal dialog is shared with other callers, so both buttons' listeners are replaced on
        // each call; OK deletes this film and cancel only closes the dialog.
        dealObj.Init(DealType.reset);
        dealObj.OkButton.onClick.RemoveAllListeners();
        dealObj.OkButton.onClick.AddListener(() =>
        {
            DestroyFilming();
            dealObj.gameObject.SetActive(false);
            GameSoundController._instance.PlayOnClickButtonSound();
        });
        dealObj.cancelButton.onClick.RemoveAllListeners();
        dealObj.cancelButton.onClick.AddListener(() =>
        {
            dealObj.gameObject.SetActive(false);
            GameSoundController._instance.PlayOnClickButtonCloseSound();
        });
    }

    public void DestroyFilming()
    {
        // The controller is reset first, which shows its invest button again; then the setup panel
        // and this item are destroyed.
        filmingController.ResetFilming();
        Destroy(filmingOperatingObj.gameObject);
        Destroy(gameObject);
    }
}
