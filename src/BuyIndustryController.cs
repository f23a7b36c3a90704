/*
 * Runs the panel for buying an industry in lots of p_K units. Init finds the player and the icon's
 * RectTransform, and OnEnable relies on both; SetData must supply the Industry_Type before the
 * panel is enabled. OnEnable fills the icon, name and hints according to the industry's state. An
 * open industry gets a slider up to the number of lots the player can afford, while a locked one
 * shows a fixed first-creation amount. The slider and the input field copy each other, and
 * OnClickBuyIndustry converts lots to units, checks money and calls Player.BuyIndustry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BuyIndustryController : MonoBehaviour
{
	public void Init()
	{
		this.m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		if (this.industryTypeImage_UI != null)
		{
			this.m_RectTransform = this.industryTypeImage_UI.GetComponent<RectTransform>();
		}
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		this.notEnough_UI.SetActive(false);
		this.industry_Buy_UI.SetActive(true);
		if (this.data.GetCurrentState() == IndustryState.open)
		{
			this.slider_UI.SetActive(true);
			this.input_UI.interactable = true;
			this.input_UI.text = 0 + string.Empty;
			if (this.data)
			{
				this.industryType_Sprite = this.data.industryImage_UI.sprite;
				this.industry_name.text = this.data.GetData().name;
				this.industryTypeImage_UI.sprite = this.industryType_Sprite;
				// Sizes the icon to the sprite texture's pixel size.
				this.m_RectTransform.sizeDelta = new Vector2(this.industryType_Sprite.texture.width, this.industryType_Sprite.texture.height);
				double price = Convert.ToDouble(this.data.GetPrice());
				if (this.m_Player)
				{
					// The affordable lot count is the whole units money buys, divided by p_K. For
					// example, money 1,000,000 at price 25 gives 40,000 units, which is 400 lots,
					// and the slider starts at that maximum.
					this.count = (long)(this.m_Player.money / price) / this.p_K;
					if (this.count <= 0L)
					{
						this.count = 0L;
					}
					this.m_slider_UI.maxValue = this.count;
					this.m_slider_UI.value = this.count;
					this.input_UI.text = this.count + string.Empty;
				}
				this.hint_UI.text = string.Format(LanguageController.GetText("tx_code_canbuyMaxIndustry_Tip"), this.count.ToString("N0"));
				this.hintTime_UI.text = string.Empty;
			}
		}
		if (this.data.GetCurrentState() == IndustryState.lock_t)
		{
			this.slider_UI.SetActive(false);
			this.input_UI.interactable = false;
			this.input_UI.text = 0 + string.Empty;
			if (this.data)
			{
				this.industryType_Sprite = this.data.industryImage_UI.sprite;
				this.industry_name.text = this.data.GetData().name;
				this.industryTypeImage_UI.sprite = this.industryType_Sprite;
				this.m_RectTransform.sizeDelta = new Vector2(this.industryType_Sprite.texture.width, this.industryType_Sprite.texture.height);
				if (this.m_Player)
				{
					// For a locked industry the amount comes from createCount and the input cannot
					// be edited, so only that fixed amount can be bought.
					this.count = (long)(this.data.GetData().createCount / this.p_K);
					this.input_UI.text = this.count + string.Empty;
				}
				double price = Convert.ToDouble(this.data.GetPrice());
				// For example, createCount 500 at price 3 gives count 5 and cost 5 × 100 × 3 =
				// 1,500.
				long cost = Convert.ToInt64((double)this.count * (double)this.p_K * price);
				this.hint_UI.text = LanguageController.GetText("tx_code_firstCreateIndustry") + cost.ToString("N0");
				float income = this.GetIncome();
				if (this.data.GetData().m_IndustryName == IndustryName.XinPianChang)
				{
					// Integer Random.Range includes 7 and excludes 14, so the freeze time is 7 to
					// 13. It is written back into the industry data each time the panel opens.
					int freezeTime = UnityEngine.Random.Range(7, 14);
					if (this.m_Player.tag_reduceXianPianChangFreezeTime)
					{
						freezeTime = this.m_Player.xinPianChangFreezeTime;
					}
					this.data.GetData().freezeTime = freezeTime;
					if (this.m_Player.tag_reduceXianPianChangFreezeTime)
					{
						this.hintTime_UI.text = string.Format(LanguageController.GetText("tx_code_timeIncomeIndustry"), this.data.GetData().freezeTime, income);
					}
					else
					{
						this.hintTime_UI.text = string.Format(LanguageController.GetText("tx_code_RandomtimeIncomeIndustry"), income);
					}
				}
				else
				{
					this.hintTime_UI.text = string.Format(LanguageController.GetText("tx_code_timeIncomeIndustry"), this.data.GetData().freezeTime, income);
				}
			}
		}
	}

	/// <summary>
	/// Adds the base income and the player's industry rate of return. When the fere's ID is 2008,
	/// it also adds IndustryIncomeAdding from Appointment_Ps_FinancialGiant.
	/// </summary>
	private float GetIncome()
	{
		float result;
		if (this.m_Player.fere != null && this.m_Player.fere.ID == 2008)
		{
			Appointment_Ps_FinancialGiant appointment_Ps_FinancialGiant = this.m_Player.fere as Appointment_Ps_FinancialGiant;
			result = this.data.GetData().income + appointment_Ps_FinancialGiant.IndustryIncomeAdding + Convert.ToSingle(this.m_Player.industryRateOfReturn);
		}
		else
		{
			result = this.data.GetData().income + Convert.ToSingle(this.m_Player.industryRateOfReturn);
		}
		return result;
	}

	public void SetData(Industry_Type t_Data)
	{
		this.data = t_Data;
	}

	public Industry_Type GetData()
	{
		return this.data;
	}

	/// <summary>
	/// The input is in lots. Empty text becomes 0, and long.Parse throws on text that is not a
	/// whole number. The text is clamped to the range 0 to count, and the slider's own min and max
	/// bound the parsed value.
	/// </summary>
	public void OnEndEdit()
	{
		if (this.input_UI.text == string.Empty)
		{
			this.input_UI.text = 0 + string.Empty;
		}
		long num = long.Parse(this.input_UI.text);
		if (num >= this.count)
		{
			this.input_UI.text = this.count + string.Empty;
		}
		if (num < 0L)
		{
			this.input_UI.text = 0 + string.Empty;
		}
		this.m_slider_UI.value = num;
	}

	public void OnClickBuyIndustry()
	{
		// Caps the typed lots at count. Zero or less closes the panel with the failure sound.
		this.current_Count = long.Parse(this.input_UI.text);
		if (this.current_Count >= this.count)
		{
			this.current_Count = this.count;
		}
		if (this.current_Count <= 0L)
		{
			this.current_Count = 0L;
			base.gameObject.SetActive(false);
			GameSoundController._instance.PlayOnClickButtonFailedSound();
			return;
		}
		// When ifHasIndustry is true for this industry number, shows a message chosen by
		// allowCreateCompanyCount and closes the panel. The message is empty for values other than
		// 1 to 3.
		if (this.m_Player.ifHasIndustry(this.data.GetIndustryNo()))
		{
			string msg = string.Empty;
			switch (GameDataController._instance.allowCreateCompanyCount)
			{
			case 1:
				msg = LanguageController.GetText("tx_code_oneIndustry");
				break;
			case 2:
				msg = LanguageController.GetText("tx_code_twoIndustry");
				break;
			case 3:
				msg = LanguageController.GetText("tx_code_threeIndustry");
				break;
			}
			GameHintController._instance.ShowError(msg);
			GameSoundController._instance.PlayOnClickButtonFailedSound();
			base.gameObject.SetActive(false);
			return;
		}
		// From here current_Count is in units. For example, 3 lots at price 12.5 is 300 units
		// costing 3,750, truncated to a long.
		this.current_Count *= this.p_K;
		double price = Convert.ToDouble(this.data.GetPrice());
		long cost = (long)(this.current_Count * price);
		if (cost > 0L)
		{
			if (this.m_Player.money >= cost)
			{
				this.m_Player.BuyIndustry(this.data.GetIndustryNo(), this.current_Count, price, this.data.GetCurrentState(), false);
				this.data.tag_canMul = false;
				// Only a first creation updates the creation counters, achievement and record, and
				// it costs 9 health on top of the 1 that every purchase costs.
				if (this.data.GetCurrentState() == IndustryState.lock_t)
				{
					GameProcessData.Instance.createIndustryTimes++;
					LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
					playData.createIndustryTimes++;
					PlayerPrfsTools.Instance.SaveUserData(playData);
					AchievementController.Instance.CreateIndustry();
					this.m_Player.RecordOpenCompany(this.data.GetData().name);
					this.m_Player.ChangeHealth(-9);
				}
				this.m_Player.ChangeHealth(-1);
				this.m_Player.UpdateillTime();
				this.data.UpdateIndustryCountUI();
				LocalSelfJsonData playData2 = PlayerPrfsTools.PlayData;
				if (!playData2.tag_hasGuidIndustry)
				{
					playData2.tag_hasGuidIndustry = true;
					PlayerPrfsTools.Instance.SaveUserData(playData2);
				}
				GameSoundController._instance.PlayCostMoneySound();
				base.gameObject.SetActive(false);
			}
			else
			{
				GameSoundController._instance.PlayOnClickButtonFailedSound();
				this.notEnough_UI.SetActive(true);
				this.industry_Buy_UI.SetActive(false);
			}
		}
		else
		{
			// A cost of zero or less shows the not-enough panel but leaves the buy panel visible.
			GameSoundController._instance.PlayOnClickButtonFailedSound();
			this.notEnough_UI.SetActive(true);
		}
		GameHintController._instance.ShowHintText();
	}

	public void sliderValueChangeEvent()
	{
		// Convert.ToInt64 rounds the slider's float to a whole lot before it is written back and
		// copied to the input.
		long num = Convert.ToInt64(this.m_slider_UI.value);
		if (num <= 0L)
		{
			num = 0L;
		}
		this.m_slider_UI.value = num;
		this.input_UI.text = num + string.Empty;
	}

	public Image industryTypeImage_UI;

	public InputField input_UI;

	public Text hint_UI;

	public Text hintTime_UI;

	public Slider m_slider_UI;

	public Text industry_name;

	private Sprite industryType_Sprite;

	private RectTransform m_RectTransform;

	public GameObject notEnough_UI;

	public GameObject industry_Buy_UI;

	public GameObject slider_UI;

	private Industry_Type data;

	private Player m_Player;

	/// <summary>
	/// The most lots that can be bought in this opening. OnEnable sets it, and OnEndEdit and
	/// OnClickBuyIndustry use it as the cap.
	/// </summary>
	private long count = 0L;

	private long current_Count;

	private int p_K = 100;
}
