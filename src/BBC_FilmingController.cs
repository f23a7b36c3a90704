/*
 * Manages the studio screen: the invest button, the film currently being prepared and a static
 * record of finished films. Init clears the list, creates the invest button and rolls the year's
 * estimated total box office. The invest button checks illness, an idle tag, the final year and
 * money before creating a film item with its setup panel. Each year the caller's sequence matters.
 * UpdateTotalBoxOfficeData rolls a new total that NextYear then compares with the previous one.
 * Income pays and records a finished film, which must happen before the NextYear call that shows
 * its result and clears the current film.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BBC_FilmingController : MonoBehaviour
{
	public Transform parent_Transform;   //电影实例化父物体
	public GameObject filmBtnPf;         //电影按钮预制体
	public GameObject filmingPf;         //拍摄预制体
	public GameObject investBtnPf;       //投资按钮预制体
	/// <summary>
	/// Static, so it is shared by every controller instance; keys are the ids from Income, and Init
	/// and ResetBBCFilming clear it.
	/// </summary>
	public static Dictionary<int, BBC_Filming> m_FinishFilmDic = new Dictionary<int, BBC_Filming>();    //包含所有完成的影片数据
	public Text tx_TotalBoxOffice;       //本年电影预计总票房
	public Image img_TotalBoxOffice;     //总票房值涨跌背景
	public long l_totalBoxOffice;           //本年电影预计总票房值
	private long l_lastYeartotalBoxOffice; //上年的电影预计总票房值
	public BBC_FilmingHeatController FilmingHeatController;   //电影类型热度
	public ToggleController toggleController;    //电影类型选择
	public Sprite[] TotalBoxOfficeSprites;    //预期总票房外框背景
	public BBC_DirectorShow directorShow;
	public GameObject deal_Obj;              //弹出确定
	public GameObject tip_Obj;               //弹出提示
	public BBC_FilmingDeal m_FilmingDeal;    //弹出确定脚本组件
	public BBC_FilmingTip m_FilmingTip;      //弹出提示的
	private GameObject investBtn;            //投资按钮实例
	private Player m_Player;                 //玩家实例
	/// <summary>
	/// Kept non-null from investBtnEvent until ResetFilming; NextYear and Income do nothing without
	/// it.
	/// </summary>
	private BBC_Filming nowOperatingFilm;              //当前配置中的电影   null则当前没有电影在拍摄
	private int Id;           //电影的唯一ID
	private bool isFirst; //第一部电影
	public bool ifNeedTips;  //要不要点提示 拍电影要60岁之前

	public void Init(Player m_Player)
    {
		isFirst = true;
		Id = 0;
		this.m_Player = m_Player;
		nowOperatingFilm = null;
		investBtn = null;

		m_FinishFilmDic.Clear();
		FilmingHeatController.Init();

		m_FilmingDeal.ResetToggle();

		// Unity's Destroy is deferred to the end of the frame, so the children stay in place while
		// this loop walks them by index.
		for (int i = 0; i < parent_Transform.childCount; i++)
		{
			Destroy(parent_Transform.GetChild(i).gameObject);
		}
		investBtn = Instantiate(investBtnPf, parent_Transform);
		investBtn.transform.SetAsLastSibling();
		//投资
		investBtn.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
		investBtn.GetComponentInChildren<Button>().onClick.AddListener(()=> {
			AddInvestBtnListener();
			GameSoundController._instance.PlayOnClickButtonSound();
		});
		// The range bounds are percentages: with totalBoxOffice 500 and a roll of 10, the estimate
		// is 500 × 1.1 = 550, shown with the unitE suffix.
		l_totalBoxOffice = (long)(GameDataController.m_filmingConfigData.totalBoxOffice * (1 + UnityEngine.Random.Range(GameDataController.m_filmingConfigData.totalBoxOffice_min, GameDataController.m_filmingConfigData.totalBoxOffice_max) / 100f));
		// Setting last year's value equal to the current one makes the first
		// UpdateTotalBoxOfficeUI show no rise or fall marker unless the total has been rolled
		// again.
		l_lastYeartotalBoxOffice = l_totalBoxOffice;
		tx_TotalBoxOffice.text = l_totalBoxOffice + LanguageController.GetText("tx_code_unitE");

	}

    public void ResetBBCFilming()
    {
		nowOperatingFilm = null;
		BBC_FilmingController.m_FinishFilmDic.Clear();
	}
    //开启新的投资
    private void AddInvestBtnListener()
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
			string hintStr = string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutAct"));
			GameHintController._instance.ShowOtherInformEventHint(hintStr, false, true, false, HintType_Other.Common);
			GameHintController._instance.ShowHintText();
			GameSoundController._instance.PlayOnClickButtonFailedSound();
			return;
		}
		// In the player's final year the film is only started after the confirmation dialog's OK,
		// and the money check happens inside that handler.
		if (GameDataController.year == m_Player.year_Max)
        {
			m_FilmingDeal.Init(DealType.askconfirmAge70);
			m_FilmingDeal.OkButton.onClick.RemoveAllListeners();
			m_FilmingDeal.OkButton.onClick.AddListener(() => {
				// Entry 0 of Investment_Amount_Array is the minimum the player must hold to open a
				// new film.
				if (m_Player.money >= GameDataController.m_filmingConfigData.Investment_Amount_Array[0])
				{
					investBtnEvent();
					GameSoundController._instance.PlayOnClickButtonSound();
				}
				else
				{
					m_FilmingDeal.gameObject.SetActive(false);
					m_FilmingTip.gameObject.SetActive(true);
					m_FilmingTip.Init(TipType.NotEnoughMoney);
				}
			});

			m_FilmingDeal.cancelButton.onClick.RemoveAllListeners();
			m_FilmingDeal.cancelButton.onClick.AddListener(() => {
				m_FilmingDeal.gameObject.SetActive(false);
				GameSoundController._instance.PlayOnClickButtonCloseSound();
			});
	
			return;
		}
		if (m_Player.money >= GameDataController.m_filmingConfigData.Investment_Amount_Array[0])
		{
			investBtnEvent();
		}
		else
		{
			m_FilmingTip.gameObject.SetActive(true);
			m_FilmingTip.Init(TipType.NotEnoughMoney);
		}
	}

	//投资行动
	private void investBtnEvent()
	{
		// The film item and its setup panel are separate children of parent_Transform; the invest
		// button is hidden so only one film is prepared at a time.
		BBC_Filming filming = Instantiate(filmBtnPf, parent_Transform).GetComponent<BBC_Filming>();
		nowOperatingFilm = filming;
		BBC_FilmingOperating filmingOperating = Instantiate(filmingPf, parent_Transform).GetComponent<BBC_FilmingOperating>();
		filming.Init(m_Player,filmingOperating, m_FilmingTip, m_FilmingDeal, toggleController, nowOperatingFilm, FilmingHeatController, this);
		investBtn.gameObject.SetActive(false);
	}

	//年份变化后更新
	public void NextYear()
	{
		UpdateTotalBoxOfficeUI();
		FilmingHeatController.UpdateNextYearUI();
		// A started film finishes at the second NextYear call: the first one runs
		// FilmingPreparation, which raises FilmingYear to 2, and the next one takes the finish
		// branch.
		if (nowOperatingFilm!=null&&nowOperatingFilm.IfStartFilming())
        {
			if (nowOperatingFilm.IfFinishFilming())
			{
				// Needs m_finishFilmData, which Income records, so Income must run before this
				// call.
				nowOperatingFilm.FilmUpdateNextYear();

				// Only the first finished film since Init is added to the player's record.
				if (isFirst)
				{
					FirstBuyRecord(nowOperatingFilm.m_finishFilmData);
					isFirst = false;
				}
				ResetFilming();
			}
			else
			{
				nowOperatingFilm.FilmingPreparation();
			}
        }
	}

	public void ResetFilming()
    {
		nowOperatingFilm = null;
		// The invest button is moved back to the end so it stays after the film items.
		investBtn.gameObject.SetActive(true);
		investBtn.transform.SetAsLastSibling();
	}

	//预估总票房更新到本年数据
	public void UpdateTotalBoxOfficeData()
	{
		// Compounds from last year's value rather than the base total, so yearly rolls accumulate.
		l_totalBoxOffice = (long)(l_lastYeartotalBoxOffice * (1 + UnityEngine.Random.Range(GameDataController.m_filmingConfigData.totalBoxOffice_min, GameDataController.m_filmingConfigData.totalBoxOffice_max) / 100f));
	}

	//年份发生变化时更新总票房UI
	private void UpdateTotalBoxOfficeUI()
	{
		// Sprite 1 marks a rise and sprite 2 a fall compared with the value stored at the previous
		// update; an unchanged total hides the marker.
		if (l_totalBoxOffice > l_lastYeartotalBoxOffice)
		{
			img_TotalBoxOffice.sprite = TotalBoxOfficeSprites[1];
			img_TotalBoxOffice.gameObject.SetActive(true);
		}
		else if (l_totalBoxOffice < l_lastYeartotalBoxOffice)
		{
			img_TotalBoxOffice.sprite = TotalBoxOfficeSprites[2];
			img_TotalBoxOffice.gameObject.SetActive(true);
		}
		else
		{
			img_TotalBoxOffice.gameObject.SetActive(false);
		}
		// Stored after the comparison, so the next year's comparison is made against this total.
		l_lastYeartotalBoxOffice = l_totalBoxOffice;
		tx_TotalBoxOffice.text = l_totalBoxOffice + LanguageController.GetText("tx_code_unitE");
	}

	//电影类型热度系数值更新
	public void UpdateFilmHeatDataIncomes()
	{
		FilmingHeatController.UpdateFilmHeatNextYear();
	}

	//玩家获得收益
	public void Income()
	{
		// Runs only for a film that has started and reached its second filming year.
		if (nowOperatingFilm != null && nowOperatingFilm.IfStartFilming() && nowOperatingFilm.IfFinishFilming())
		{
			nowOperatingFilm.FilmIncome();
			// Ids start at 1 after Init, so keys in m_FinishFilmDic do not repeat within a
			// session.
			Id++;
			// Must follow FilmIncome, which computes the box office and factors that the record
			// copies.
			nowOperatingFilm.RecordingFinishFilmData(Id);
			m_FinishFilmDic.Add(nowOperatingFilm.m_finishFilmData.ID, nowOperatingFilm);
			AchievementController.Instance.BoxofficeChampion(nowOperatingFilm.m_finishFilmData.boxOffice);
			AchievementController.Instance.Artist(nowOperatingFilm.m_finishFilmData.boxOffice, nowOperatingFilm.m_finishFilmData.rating);
			AchievementController.Instance.Kingofrottentablets(nowOperatingFilm.m_finishFilmData.boxOffice, nowOperatingFilm.m_finishFilmData.rating);
		}
	}

	public void ShowObj(bool state)
	{
		if (state)
		{
			// Hiding by scaling X to 0 keeps the object active, unlike SetActive(false).
			this.gameObject.transform.localScale = new Vector3(1, 1, 1);
		}
		else
		{
			this.gameObject.transform.localScale = new Vector3(0, 1, 1);
		}
	}

	//记录首部影片收入情况
	private void FirstBuyRecord(FinishFilmingData data)
	{
		string hint_Str = string.Format(LanguageController.GetText("tx_code_FilmRecord"),GameDataController.year,data.name,GetStringMoney(data.boxOffice));
		m_Player.addPlayerRecord(hint_Str);
	}

	public bool ifHadFilming()
    {
		return m_FinishFilmDic.Count > 0 ? true : false;
    }

	//获得当前选择的电影类型
	public List<FilmingType> GetSelectFilmType()
    {
		List<FilmingType> res = new List<FilmingType>();
		foreach (int key in toggleController.GetSelectType())
        {
            // Keys are converted to zero-based FilmingType values and duplicates are skipped.
            if (!res.Contains((FilmingType)(key - 1)))
            {
				res.Add((FilmingType)(key - 1));
            }
		}
		return res;
    }

	//将钱的int转换成string
	private string GetStringMoney(long money)
	{
		string strMoney = string.Empty;
		string letter = string.Empty;
		if (money >= 1000000000)
		{
			// Same unit bands as the film item's formatter, but below 10,000 this version returns
			// an empty string.
			strMoney = (int)(money / 100000000) + string.Empty;
			letter = LanguageController.GetText("tx_code_unitE");
		}
		else if (money >= 100000000 && money < 1000000000)
		{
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
		return strMoney + letter;
	}

}
