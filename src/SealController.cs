/*
 * Drives the sell dialog for one backpack item; SetData and Init must both run before the object
 * is enabled. OnEnable looks the item up by name among the shop's items, and a match supplies the
 * shop price. Otherwise the half-price path may apply, using the item's unit price times
 * Player.SealNotShowMul; if neither holds, only the cannot-sell panel shows. The slider, input
 * field and sell button share count, sealPrice and ifCanSeal, and OnClickSealItem sells through
 * Player.SealItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class SealController : MonoBehaviour
{
    public Image nameImage_UI;
    public InputField input_UI;
    public Text hint_UI;
    public Text hintTotal_UI;
    public Slider slider_UI;
    public Text item_name;
    Sprite item_Sprite;

    RectTransform m_RectTransform;

    public GameObject canSeal;
    public GameObject cantSeal;
    public GameObject touch_obj;
    public Button close_Btn, bg_closeBtn;
    public ShopController shopController;

    /// <summary>
    /// Set in OnEnable; true only when the item's name matches a shop item, which also fixes
    /// sealPrice to that shop price.
    /// </summary>
    bool ifCanSeal;
    long sealPrice;
    Item_Pack m_pack_Data;
    Player m_Player;
    long count;
    long current_Count;
    /// <summary>
    /// Whether the Player's sell bonus sealItemUpRate may apply to this item; read from Player by
    /// item name in OnEnable.
    /// </summary>
    bool tag_canMul = true;
    GuidController m_guidController;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        m_guidController = GameObject.FindGameObjectWithTag("guidController").GetComponent<GuidController>();
        if (nameImage_UI != null)
        {
            m_RectTransform = nameImage_UI.GetComponent<RectTransform>();
        }
    }

    private void Update()
    {

    }
    private void OnEnable()
    {
        ifCanSeal = false;
        touch_obj.SetActive(false);
        // The first name match wins; with no match, sealPrice keeps its previous value and
        // ifCanSeal stays false.
        for (int i = 0; i < shopController.GetMShopItems().Count; i++)
        {
            if (m_pack_Data.GetData().name == shopController.GetMShopItems()[i].GetData().name)
            {
                sealPrice = shopController.GetMShopItems()[i].price;
                ifCanSeal = true;
                break;
            }
        }

        input_UI.interactable = true;
        close_Btn.interactable = true;
        slider_UI.interactable = true;
        bg_closeBtn.interactable = true;
        touch_obj.SetActive(false);
        //如果出售的物品可以正常出售
        if (ifCanSeal)
        {
            // A value of 0, also the default when the key is unset, means the first-run guide:
            // controls are disabled and touch_obj is shown until OnClickSealItem advances the
            // guide.
            int isFirst = PlayerPrefs.GetInt("IsFirst_Record", 0);
            if (isFirst == 0)
            {
                slider_UI.interactable = false;
                input_UI.interactable = false;
                close_Btn.interactable = false;
                bg_closeBtn.interactable = false;
                touch_obj.SetActive(true);
            }

            canSeal.SetActive(true);
            cantSeal.SetActive(false);
            input_UI.text = "0";
            if (m_pack_Data)
            {
                tag_canMul = m_Player.GetSealItemTagMul(m_pack_Data.GetData().name);
                item_Sprite = m_pack_Data.itemNameImage_UI.sprite;
                item_name.text = m_pack_Data.GetData().name;
                nameImage_UI.sprite = item_Sprite;
                m_RectTransform.sizeDelta = new Vector2(item_Sprite.texture.width, item_Sprite.texture.height);
                if (m_Player)
                {
                    // The whole stack is preselected, so the preview starts at the maximum
                    // quantity.
                    count = m_pack_Data.count;
                    slider_UI.maxValue = count;
                    slider_UI.value = count;
                    input_UI.text = count + "";
                }
                // Margin over the unit purchase price for the whole stack. Example: count 10, shop
                // price 200 and unit cost 150 give 500.
                long _hint = System.Convert.ToInt64(count * (sealPrice - m_pack_Data.GetPerPrice()));//单价差价
                // Only a positive margin gets the percent bonus. With sealItemUpRate 10, the
                // example gives perAll 10 × 200 × 1.1 = 2200, and the income shown is perAll minus
                // the stack's totalMoney.
                if (_hint > 0 && tag_canMul)
                {
                    long perAll = System.Convert.ToInt64(count * sealPrice * ((100 + m_Player.sealItemUpRate) / 100f));//不减去成本价的差价
                    long total = perAll - m_pack_Data.totalMoney;

                    hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + total.ToString("N0");
                    hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + perAll.ToString("N0");
                }
                else
                {
                    hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + _hint.ToString("N0");
                    hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + System.Convert.ToInt64(count * sealPrice).ToString("N0");
                }
            }

        }//如果不可以正常出售
        else
        {
            //判断是否有全部半价回收
            if (GameDataController.allowGoodsSealByHalfPrice && m_Player.tag_allowSealNotShow)
            {
                canSeal.SetActive(true);
                cantSeal.SetActive(false);
                input_UI.text = "0";
                // Half-price path: the base is the item's own unit price, scaled by
                // SealNotShowMul. If that multiplier were 0.5 on a unit cost of 100, each unit
                // would sell for 50, and 10 units would show an income of -500.
                sealPrice = m_pack_Data.GetPerPrice();
                if (m_pack_Data)
                {
                    item_Sprite = m_pack_Data.itemNameImage_UI.sprite;
                    item_name.text = m_pack_Data.GetData().name;
                    nameImage_UI.sprite = item_Sprite;
                    m_RectTransform.sizeDelta = new Vector2(item_Sprite.texture.width, item_Sprite.texture.height);
                    if (m_Player)
                    {
                        count = m_pack_Data.count;
                        slider_UI.maxValue = count;
                        slider_UI.value = count;
                        input_UI.text = count + "";
                    }

                    long _hint = System.Convert.ToInt64(count * (sealPrice * m_Player.SealNotShowMul - m_pack_Data.GetPerPrice()));
                    hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + _hint.ToString("N0");
                    hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + System.Convert.ToInt64(count * sealPrice * m_Player.SealNotShowMul).ToString("N0");

                }

            }
            else
            {
                // Neither path applies: the item is still displayed, but only the cannot-sell
                // panel is active.
                item_Sprite = m_pack_Data.itemNameImage_UI.sprite;
                item_name.text = m_pack_Data.GetData().name;
                nameImage_UI.sprite = item_Sprite;
                m_RectTransform.sizeDelta = new Vector2(item_Sprite.texture.width, item_Sprite.texture.height);
                canSeal.SetActive(false);
                cantSeal.SetActive(true);
            }
        }
    }

    //input_UI输入框的结束编辑事件
    public void OnEndEdit()
    {
        // An empty field is treated as 0 so that long.Parse receives a number.
        if (input_UI.text == string.Empty)
        {
            input_UI.text = 0 + string.Empty;
        }
        long num = long.Parse(input_UI.text);
        //输入框上限 
        if (num >= count)
        {
            num = count;
            input_UI.text = count + "";
        }
        //输入框底限
        if (num < 0)
        {
            num = 0;
            input_UI.text = 0 + string.Empty;
        }
        slider_UI.value = num;
        //单价差价值
        long unitHint = 0;
        if (ifCanSeal)
        {
            // The margin uses the entered quantity num, not the whole stack.
            unitHint = System.Convert.ToInt64(num * (sealPrice - m_pack_Data.GetPerPrice()));
        }
        else if (GameDataController.allowGoodsSealByHalfPrice && m_Player.tag_allowSealNotShow)
        {
            sealPrice = m_pack_Data.GetPerPrice();
            unitHint = System.Convert.ToInt64(num * (sealPrice * m_Player.SealNotShowMul - m_pack_Data.GetPerPrice()));
        }

        //如果输入的数量是正常买的
        if (ifCanSeal)
        {
            if (unitHint > 0 && tag_canMul)
            {
                long perAll = System.Convert.ToInt64(num * sealPrice * ((100 + m_Player.sealItemUpRate) / 100f));//不减去成本价的差价
                // Cost here is num × unit price, while OnEnable subtracts the stack's totalMoney
                // for the full count.
                long total = perAll - System.Convert.ToInt64(num * m_pack_Data.GetPerPrice());
                hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + total.ToString("N0");
                hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + perAll.ToString("N0");
            }
            else
            {
                hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + unitHint.ToString("N0");
                hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + System.Convert.ToInt64(num * sealPrice).ToString("N0");
            }
        }
        else if (GameDataController.allowGoodsSealByHalfPrice && m_Player.tag_allowSealNotShow)//如果输入的数量是可以通过半价回收接口可以回收
        {
            hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + unitHint.ToString("N0");
            hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + System.Convert.ToInt64(num * sealPrice * m_Player.SealNotShowMul).ToString("N0");
        }

    }
    //出售按钮的点击事件
    public void OnClickSealItem()
    {
        // Parsed as int, then clamped to [0, count]. Zero or less closes the dialog with the
        // failure sound and returns before the guide step at the end.
        current_Count = int.Parse(input_UI.text);
        //输入框上限
        if (current_Count >= count)
        {
            current_Count = count;
        }
        //输入框底限
        if (current_Count <= 0)
        {
            current_Count = 0;
            this.gameObject.SetActive(false);
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        //如果是正常买
        if (ifCanSeal)
        {
            double _sealPrice = System.Convert.ToDouble(sealPrice);
            //出售的当前格子    出售的数目=数量  商店中的价格(double)
            if (m_Player.SealItem(m_pack_Data.GetData().name, current_Count, _sealPrice))
            {
                //单价差价值 收声望所必需条件1 (差的( 如果是负数 则不用声望)
                long unitHint = System.Convert.ToInt64(sealPrice - m_pack_Data.GetPerPrice());
                // Reputation is granted once per item name: only when the unit margin is positive
                // and the name is not yet in listItemName, which then records it.
                if (!m_Player.listItemName.Contains(m_pack_Data.GetData().name) && unitHint > 0)
                {
                    m_Player.listItemName.Add(m_pack_Data.GetData().name);
                    m_Player.ChangeReputation(GameDataController._instance.sealShopItemAddReputation);
                }

                GameSoundController._instance.PlayAddMoneySound();
                // A successful sale also costs 1 health and updates the ill time before the dialog
                // closes.
                m_Player.ChangeHealth(-1);
                m_Player.UpdateillTime();
                this.gameObject.SetActive(false);
                GameHintController._instance.ShowHintText();
            }
            else
            {
                // When SealItem returns false, the dialog still closes, with the failure sound.
                GameSoundController._instance.PlayOnClickButtonFailedSound();
                this.gameObject.SetActive(false);
            }
        }//如果是可以半价回收
        else if (GameDataController.allowGoodsSealByHalfPrice && m_Player.tag_allowSealNotShow)
        {
            sealPrice = m_pack_Data.GetPerPrice();
            // SealItem receives the already scaled unit price, and the reputation check below uses
            // the same scaled price.
            double _sealPrice = sealPrice * m_Player.SealNotShowMul;
            if (m_Player.SealItem(m_pack_Data.GetData().name, current_Count, _sealPrice))
            {
                //单价差价值 收声望所必需条件1 (差的( 如果是负数 则不用声望)
                long unitHint = System.Convert.ToInt64(sealPrice * m_Player.SealNotShowMul - m_pack_Data.GetPerPrice());
                //如果可以获得声望的话
                if (!m_Player.listItemName.Contains(m_pack_Data.GetData().name) && unitHint > 0)
                {
                    m_Player.listItemName.Add(m_pack_Data.GetData().name);
                    m_Player.ChangeReputation(GameDataController._instance.sealShopItemAddReputation);
                }

                GameSoundController._instance.PlayAddMoneySound();
                m_Player.ChangeHealth(-1);
                m_Player.UpdateillTime();
                this.gameObject.SetActive(false);
                GameHintController._instance.ShowHintText();
            }
            else
            {
                GameSoundController._instance.PlayOnClickButtonFailedSound();
                this.gameObject.SetActive(false);
            }
        }
        // Runs after either sale path, success or failure, and advances the guide while
        // IsFirst_Record is still 0.
        touch_obj.SetActive(false);
        int isFirst = PlayerPrefs.GetInt("IsFirst_Record", 0);

        if (isFirst == 0)
        {
            m_guidController.GuidNextEvent();
        }

    }

    /// <summary>
    /// Must be called before the object is enabled, since OnEnable reads m_pack_Data at the shop
    /// lookup.
    /// </summary>
    public void SetData(Item_Pack t_pack_Data)
    {
        m_pack_Data = t_pack_Data;
    }

    public Item_Pack GetData()
    {
        return m_pack_Data;
    }
    //slider的数值更改事件
    public void sliderValueChangeEvent()
    {
        // Convert.ToInt64 rounds the float slider value to the nearest whole number, ties to even.
        // The rounded value is written back to the slider and the input so both show the same
        // quantity.
        long num = System.Convert.ToInt64(slider_UI.value);
        slider_UI.value = num;
        input_UI.text = num + "";
        if (ifCanSeal)
        {
            long unitHint = System.Convert.ToInt64(num * (sealPrice - m_pack_Data.GetPerPrice()));
            if (unitHint > 0 && tag_canMul)
            {
                long perAll = System.Convert.ToInt64(num * sealPrice * ((100 + m_Player.sealItemUpRate) / 100f));
                long total = perAll - System.Convert.ToInt64(num * m_pack_Data.GetPerPrice());
                hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + total.ToString("N0");
                hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + perAll.ToString("N0");
            }
            else
            {
                hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + unitHint.ToString("N0");
                hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + System.Convert.ToInt64(num * sealPrice).ToString("N0");
            }
        }
        else if (GameDataController.allowGoodsSealByHalfPrice && m_Player.tag_allowSealNotShow)
        {
            // sealPrice is reset to the unit cost each time, as OnEnable and OnEndEdit do.
            sealPrice = m_pack_Data.GetPerPrice();
            long unitHint = System.Convert.ToInt64(num * (sealPrice * m_Player.SealNotShowMul - m_pack_Data.GetPerPrice()));
            hint_UI.text = LanguageController.GetText("tx_code_saleIncome") + unitHint.ToString("N0");
            hintTotal_UI.text = LanguageController.GetText("tx_code_saleGet") + System.Convert.ToInt64(num * sealPrice * m_Player.SealNotShowMul).ToString("N0");
        }
    }
}
