/*
 * Sells pack capacity in slots, and each tier of 100 slots doubles the slot price. OnEnable works
 * out the tier, the slots already filled in it (c_count) and how many more can be bought
 * (m_count). The input and the slider then update each other, with the slider offset by c_count.
 * OnClickBuy charges num × perPackPrice through Player.BuyPackRoom. Init must run first to find
 * the player and PackControl.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BuyPackRoom : MonoBehaviour
{
	public void Init()
	{
		this.m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		this.m_PackControl = GameObject.FindGameObjectWithTag("pack").GetComponent<PackControl>();
	}

	private void OnEnable()
	{
		// The ad button replaces the cancel button while getPackRoomTime is positive.
		if (GameDataController.getPackRoomTime > 0)
		{
			this.ad_Button.SetActive(true);
			this.cancel_Button.SetActive(false);
		}
		else
		{
			this.ad_Button.SetActive(false);
			this.cancel_Button.SetActive(true);
		}
		this.m_Input_UI.text = "0";
		// Tier 9 tops out at 99 slots instead of 100. For example, item_MaxCount 250 is tier 2
		// with 50 slots filled, so m_count is 50 and perPackPrice is 10000 × 2¹ = 20,000.
		if (this.m_Player.item_MaxCount / 100L == 9L)
		{
			this.slider_UI.maxValue = 99f;
			this.m_count = 99L - this.m_Player.item_MaxCount % 100L;
		}
		else
		{
			this.slider_UI.maxValue = 100f;
			this.m_count = 100L - this.m_Player.item_MaxCount % 100L;
		}
		this.c_count = this.m_Player.item_MaxCount % 100L;
		this.slider_UI.value = this.c_count;
		this.perPackPrice = (long)(10000f * Mathf.Pow(2f, (int)(this.m_Player.item_MaxCount / 100L - 1L)));
		this.m_Hint_UI.text = LanguageController.GetText("tx_code_defaultBuyPack");
		this.m_notEnough_UI.SetActive(false);
		this.buy_UI.SetActive(true);
	}

	public void OnEndEdit()
	{
		if (this.m_Input_UI.text == string.Empty)
		{
			this.m_Input_UI.text = 0 + string.Empty;
		}
		long num = Convert.ToInt64(this.m_Input_UI.text);
		long cost = num * this.perPackPrice;
		// Caps the amount by GetTotalMoney, then at zero, then at m_count. The hint shows the cost
		// in units of 10,000.
		if (cost > this.m_Player.GetTotalMoney())
		{
			num = Convert.ToInt64(this.m_Player.GetTotalMoney() / this.perPackPrice);
		}
		if (num < 0L)
		{
			num = 0L;
		}
		if (num > this.m_count)
		{
			num = this.m_count;
		}
		this.m_Input_UI.text = num + string.Empty;
		this.slider_UI.value = Convert.ToInt32(this.c_count + num);
		cost = num * this.perPackPrice;
		this.m_Hint_UI.text = string.Format(LanguageController.GetText("tx_code_costBuyPack"), cost / 10000L);
	}

	public void OnClickBuy()
	{
		long num = Convert.ToInt64(this.m_Input_UI.text);
		long cost = num * this.perPackPrice;
		if (this.m_Player.money < cost)
		{
			GameSoundController._instance.PlayOnClickButtonFailedSound();
			this.m_notEnough_UI.SetActive(true);
			this.buy_UI.SetActive(false);
		}
		else
		{
			GameSoundController._instance.PlayCostMoneySound();
			this.m_Player.BuyPackRoom(num, this.perPackPrice);
			this.m_PackControl.UpdatePackCount();
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The slider cannot move below c_count, where nothing is bought. Above it, the value is capped
	/// at what money affords.
	/// </summary>
	public void sliderValueChangeEvent()
	{
		long num = 0L;
		long sliderValue = Convert.ToInt64(this.slider_UI.value);
		if (sliderValue <= this.c_count)
		{
			this.slider_UI.value = Convert.ToInt32(this.c_count);
			this.m_Input_UI.text = "0";
			this.m_Hint_UI.text = LanguageController.GetText("tx_code_defaultBuyPack");
		}
		else
		{
			// For example, with c_count 50, perPackPrice 20,000 and money 100,000, moving the
			// slider to 60 would cost 200,000, so it falls back to 50 + 5 = 55.
			if ((sliderValue - this.c_count) * this.perPackPrice > this.m_Player.money)
			{
				num = Convert.ToInt64(this.m_Player.money / this.perPackPrice) + this.c_count;
			}
			else
			{
				num = sliderValue;
			}
			if (num < this.c_count)
			{
				num = this.c_count;
			}
			this.slider_UI.value = Convert.ToInt32(num);
			// Converts back to slots bought, which is what the input shows.
			num -= this.c_count;
			this.m_Input_UI.text = num + string.Empty;
			long cost = num * this.perPackPrice;
			this.m_Hint_UI.text = string.Format(LanguageController.GetText("tx_code_costBuyPack"), cost / 10000L);
		}
	}

	public InputField m_Input_UI;

	public Text m_Hint_UI;

	public GameObject m_notEnough_UI;

	public GameObject buy_UI;

	public GameObject ad_Button;

	public GameObject cancel_Button;

	public Slider slider_UI;

	private PackControl m_PackControl;

	private Player m_Player;

	private long c_count;

	private long perPackPrice = 10000L;

	private long m_count = 100L;
}
