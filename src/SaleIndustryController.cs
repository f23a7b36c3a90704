/*
 * Drives a panel for selling one of the player's industries. OnEnable reads the player's holding
 * of the industry passed to SetData, shows the sellable amount in whole lots of p_K units, and
 * fills the income and total-proceeds hints. OnEndEdit and sliderValueChangeEvent keep the input
 * field and slider in step and recompute those hints for the chosen lot count. OnClickSaleIndustry
 * turns the lots back into units and asks the Player to sell them. Init must run and SetData must
 * be given an industry before the panel is enabled, since OnEnable reads both m_Player and data.
 */
using UnityEngine;
using UnityEngine.UI;

//===============================================================
//功能描述：出售资产
//===============================================================

public class SaleIndustryController : MonoBehaviour
{
    public Image industryTypeImage_UI;
    public InputField input_UI;
    public Text hint_UI;

    public Text hintTotal_UI;
    public Slider m_slider_UI;
    public Text industry_name;
    private Sprite industryType_Sprite;
    private RectTransform m_RectTransform;

    public GameObject canSeal;
    public GameObject cantSeal;

    bool ifCanSeal = false;

    private Industry_Type data;

    private Player m_Player;

    /// <summary>
    /// Largest number of whole lots the player can sell, set in OnEnable; the input, slider and
    /// click handlers all clamp to it.
    /// </summary>
    private long count;

    /// <summary>
    /// Caches the Player found by the "Player" tag and the image's RectTransform; OnEnable
    /// dereferences both, so this runs first.
    /// </summary>
    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        if (industryTypeImage_UI != null)
        {
            m_RectTransform = industryTypeImage_UI.GetComponent<RectTransform>();
        }
    }

    private long current_Count;

    /// <summary>
    /// Units per lot: holdings are shown and entered in lots, and multiplied back by this before
    /// pricing or selling.
    /// </summary>
    private int p_K = 100;

    /// <summary>
    /// Runs each time the panel opens, so the holding and prices reflect any earlier sale.
    /// </summary>
    private void OnEnable()
    {
        ifCanSeal = false;
        // A zero holding shows the cantSeal view instead of the sale controls.
        if (m_Player.GetIndustryTotalCountByNo(data.GetIndustryNo()) == 0)
        {
            ifCanSeal = false;
        }
        else
        {
            ifCanSeal = true;

        }

        if (ifCanSeal)
        {
            canSeal.SetActive(true);
            cantSeal.SetActive(false);
            input_UI.text = 0 + string.Empty;
            if (data)
            {
                industryType_Sprite = data.industryImage_UI.sprite;
                industry_name.text = data.GetData().name;
                industryTypeImage_UI.sprite = industryType_Sprite;
                m_RectTransform.sizeDelta = new Vector2(industryType_Sprite.texture.width, industryType_Sprite.texture.height);

                if (m_Player)
                {
                    // Integer division drops a partial lot: with 250 units and p_K 100, count is
                    // 2, and the slider and field start at selling both lots (200 units).
                    count = (m_Player.GetIndustryTotalCountByNo(data.GetIndustryNo()) / p_K);
                    m_slider_UI.maxValue = count;
                    m_slider_UI.value = count;
                    input_UI.text = count + string.Empty;
                }
                double price = System.Convert.ToDouble(data.GetPrice());
                double perPrice = System.Convert.ToDouble(m_Player.GetIndustryPerPrice(data.GetIndustryNo()));
                // Profit is units times (price minus the player's per-unit value); 2 lots at price
                // 15 with perPrice 10 gives 200 * 5 = 1000.
                long sum = System.Convert.ToInt64((count * p_K) * (price - perPrice));
                // Only a positive profit on an industry flagged tag_canMul gets
                // sealIndustryUpRate, applied as a percentage on top of the gross proceeds.
                if (sum > 0 && data.tag_canMul)
                {
                    // With 200 units, price 15 and an up rate of 20, totalSum is 200 * 15 * 1.2 =
                    // 3600 and income is 3600 - 200 * 10 = 1600.
                    long totalSum = System.Convert.ToInt64((count * p_K) * price * ((100d + m_Player.sealIndustryUpRate) / 100d));
                    long income = totalSum - System.Convert.ToInt64((count * p_K) * perPrice);
                    hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + income.ToString("N0");
                    hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + totalSum.ToString("N0");
                }
                else
                {
                    // Without the bonus, income is the plain profit, which can be negative, and
                    // the total is units times price.
                    hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + sum.ToString("N0");
                    hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + System.Convert.ToInt64((count * p_K) * price).ToString("N0");
                }
            }
        }
        else
        {
            // The image and name are still filled in so the player sees which industry has nothing
            // to sell.
            industryType_Sprite = data.industryImage_UI.sprite;
            industry_name.text = data.GetData().name;
            industryTypeImage_UI.sprite = industryType_Sprite;
            m_RectTransform.sizeDelta = new Vector2(industryType_Sprite.texture.width, industryType_Sprite.texture.height);
            canSeal.SetActive(false);
            cantSeal.SetActive(true);
        }
    }

    /// <summary>
    /// Runs when editing ends: parses the typed lot count, clamps it to 0..count, writes the
    /// clamped value back to the field and slider, and recomputes the hints with the same formulas
    /// as OnEnable.
    /// </summary>
    public void OnEndEdit()
    {
        // An empty field counts as 0 lots.
        if (input_UI.text == string.Empty)
        {
            input_UI.text = 0 + string.Empty;
        }

        long lots;
        if (!long.TryParse(input_UI.text, out lots))
        {
            // A lone minus sign, or a number too long for long, is clamped like the others.
            lots = input_UI.text.StartsWith("-") ? long.MinValue : long.MaxValue;
        }

        // Anything at or above count, including long.MaxValue from an over-long number, becomes
        // count.
        if (lots >= count)
        {
            lots = count;
            input_UI.text = count + string.Empty;
        }

        // Negative input, including long.MinValue from a lone minus sign, becomes 0; checked after
        // the upper clamp, so with count 0 every input ends as 0.
        if (lots < 0)
        {
            lots = 0;
            input_UI.text = 0 + string.Empty;
        }
        m_slider_UI.value = lots;

        double price = System.Convert.ToDouble(data.GetPrice());
        double perPrice = System.Convert.ToDouble(m_Player.GetIndustryPerPrice(data.GetIndustryNo()));
        long sum = System.Convert.ToInt64((lots * p_K) * (price - perPrice));

        if (sum > 0 && data.tag_canMul)
        {
            long totalSum = System.Convert.ToInt64((lots * p_K) * price * ((100d + m_Player.sealIndustryUpRate) / 100d));
            long income = totalSum - System.Convert.ToInt64((lots * p_K) * perPrice);

            hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + income.ToString("N0");
            hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + totalSum.ToString("N0");
        }
        else
        {
            hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + sum.ToString("N0");
            hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + System.Convert.ToInt64((lots * p_K) * price).ToString("N0");
        }

    }

    /// <summary>
    /// Sells the chosen lots: clamps them to count, closes with the failure sound on zero or less,
    /// otherwise converts to units and passes them with the price to Player.SaleIndustry.
    /// </summary>
    public void OnClickSaleIndustry()
    {
        current_Count = long.Parse(input_UI.text);

        if (current_Count >= count)
        {
            current_Count = count;
        }

        if (current_Count <= 0)
        {
            current_Count = 0;
            this.gameObject.SetActive(false);
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }

        // Lots to units: 3 lots become 300 units.
        current_Count = current_Count * p_K;

        double price = System.Convert.ToDouble(data.GetPrice());
        double perPrice = System.Convert.ToDouble(data.GetPerPrice());
        // True only when price exceeds the per-price held by data; it and tag_canMul are passed on
        // for the Player's sale.
        bool tag_canSale = (price - perPrice) > 0 ? true : false;


        // On success the industry's count display is refreshed, the player loses one health and
        // the ill time is updated before the panel closes and a hint is shown.
        if (m_Player.SaleIndustry(data.GetIndustryNo(), current_Count, price, tag_canSale, data.tag_canMul))
        {
            data.UpdateIndustryCountUI();
            m_Player.ChangeHealth(-1);
            m_Player.UpdateillTime();
            GameSoundController._instance.PlayAddMoneySound();
            this.gameObject.SetActive(false);
            GameHintController._instance.ShowHintText();
        }
        else
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the industry this panel sells; OnEnable uses it on its first line.
    /// </summary>
    public void SetData(Industry_Type t_Data)
    {
        data = t_Data;
    }

    public Industry_Type GetData()
    {
        return data;
    }

    /// <summary>
    /// Rounds the slider to a whole lot count, mirrors it into the input field and recomputes the
    /// hints; Convert.ToInt64 rounds halves to even, so 2.5 becomes 2.
    /// </summary>
    public void sliderValueChangeEvent()
    {
        long n = System.Convert.ToInt64(m_slider_UI.value);
        m_slider_UI.value = n;
        input_UI.text = n + string.Empty;

        double price = System.Convert.ToDouble(data.GetPrice());
        double perPrice = System.Convert.ToDouble(m_Player.GetIndustryPerPrice(data.GetIndustryNo()));
        long sum = System.Convert.ToInt64((n * p_K) * (price - perPrice));

        if (sum > 0 && data.tag_canMul)
        {
            long totalSum = System.Convert.ToInt64((n * p_K) * price * ((100d + m_Player.sealIndustryUpRate) / 100d));
            long income = totalSum - System.Convert.ToInt64((n * p_K) * perPrice);

            hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + income.ToString("N0");
            hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + totalSum.ToString("N0");
        }
        else
        {
            hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + sum.ToString("N0");
            hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + System.Convert.ToInt64((n * p_K) * price).ToString("N0");
        }
    }
}
