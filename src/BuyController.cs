/*
 * Runs the purchase panel for one shop item. SetData must supply the item and Init the player
 * before the object is enabled, because OnEnable reads both to work out the discounted unit price
 * and the largest count the player can buy. The slider and the input field mirror each other
 * through their event handlers, and each handler refreshes the total-cost hint. OnClickBuy clamps
 * the count, hands a pack item carrying the total cost to the player and reports a full pack,
 * while BuyItemForAppointment skips the panel and places an item at zero cost.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买物品界面（商店点击物品后打开），以及伴侣、日常事件、天赋赠送物品
/// </summary>
public class BuyController : MonoBehaviour
{
    public Image nameImage_UI;
    public Text item_name;
    public InputField input_UI;
    public Text hint_UI;
    public Slider slider_UI;
    public GameObject buy_UI;
    public GameObject notEnough_UI;

    private Item_Shop m_Item;
    private Player m_Player;
    //本次最多可买数量
    private long count;
    //折扣后单价
    private long buyPrice;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void SetData(Item_Shop t_Item)
    {
        m_Item = t_Item;
    }

    /// <summary>
    /// 可买数量同时受现金和仓库剩余容量限制
    /// </summary>
    private void OnEnable()
    {
        notEnough_UI.SetActive(false);
        buy_UI.SetActive(true);
        // The discount is a percentage: price 1000 with a discount of 20 gives 1000 * 0.8 = 800,
        // rounded to the nearest whole number by Convert.ToInt64.
        buyPrice = System.Convert.ToInt64(m_Item.price * (1 - m_Player.buyItemDiscount / 100d));
        item_name.text = m_Item.GetData().name;
        nameImage_UI.sprite = m_Item.itemNameImage_UI.sprite;

        // The first limit is free warehouse room: with a capacity of 100 and 70 items held, count
        // is 30.
        count = m_Player.item_MaxCount - m_Player.GetItemCurrentCount();
        // The cash limit only applies when the price is positive, which also avoids dividing by
        // zero; money 5000 at 800 each gives 6, and 6 replaces 30.
        if (buyPrice > 0 && m_Player.money / buyPrice < count)
        {
            count = m_Player.money / buyPrice;
        }
        // The count goes negative when the stock already exceeds capacity, so it is clamped to
        // keep the slider range valid.
        if (count < 0)
        {
            count = 0;
        }
        slider_UI.maxValue = count;
        slider_UI.value = count;
        input_UI.text = count + string.Empty;
        hint_UI.text = LanguageController.GetText("tx_code_buyItemCost") + (count * buyPrice).ToString("N0");
    }

    //input_UI输入框的结束编辑事件
    public void OnEndEdit()
    {
        if (input_UI.text == string.Empty)
        {
            input_UI.text = 0 + string.Empty;
        }
        long num = long.Parse(input_UI.text);
        // Forces the typed value into 0..count and writes the clamped value back, so the field,
        // the slider and the cost hint all agree.
        if (num >= count)
        {
            num = count;
            input_UI.text = count + string.Empty;
        }
        if (num < 0)
        {
            num = 0;
            input_UI.text = 0 + string.Empty;
        }
        slider_UI.value = num;
        hint_UI.text = LanguageController.GetText("tx_code_buyItemCost") + (num * buyPrice).ToString("N0");
    }

    //slider的数值更改事件
    public void sliderValueChangeEvent()
    {
        // Rounds the slider to a whole number and copies it into the input field and the cost
        // hint.
        long num = System.Convert.ToInt64(slider_UI.value);
        slider_UI.value = num;
        input_UI.text = num + string.Empty;
        hint_UI.text = LanguageController.GetText("tx_code_buyItemCost") + (num * buyPrice).ToString("N0");
    }

    //购买按钮的点击事件
    public void OnClickBuy()
    {
        long current_Count = long.Parse(input_UI.text);
        // Clamps again, because the field may hold text that OnEndEdit has not yet corrected.
        if (current_Count >= count)
        {
            current_Count = count;
        }
        // Zero or less just closes the panel, plays the failure sound and buys nothing.
        if (current_Count <= 0)
        {
            gameObject.SetActive(false);
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        long totalMoney = current_Count * buyPrice;
        // If the player cannot pay, the not-enough panel replaces the buy panel and the main panel
        // stays open.
        if (m_Player.money < totalMoney)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            notEnough_UI.SetActive(true);
            buy_UI.SetActive(false);
            return;
        }
        // The pack item is created before it is placed; any result other than 1 destroys it, so no
        // stray object is left behind.
        Item_Pack itemPack = m_Player.m_Pack.CreateItemPack(m_Item.GetData(), current_Count, totalMoney);
        int result = m_Player.BuyItemToPack(itemPack);
        gameObject.SetActive(false);
        if (result == 1)
        {
            GameSoundController._instance.PlayCostMoneySound();
            GameHintController._instance.ShowHintText();
        }
        else
        {
            Destroy(itemPack.gameObject);
            ShowPackFull(result);
        }
    }

    /// <summary>
    /// 免费放入仓库（成本为0），放不下则提示
    /// </summary>
    public void BuyItemForAppointment(Item_Shop t_Item, int num, bool tag_showRedPoint)
    {
        // The item goes in at zero cost through the appointment variant of placement, and the pack
        // red point appears only on success when the caller asks for it.
        Item_Pack itemPack = m_Player.m_Pack.CreateItemPack(t_Item.GetData(), num, 0);
        int result = m_Player.BuyItemToPackForAppointment(itemPack);
        if (result == 1)
        {
            if (tag_showRedPoint)
            {
                m_Player.ShowPackRedPoint(t_Item.GetData().name);
            }
        }
        else
        {
            Destroy(itemPack.gameObject);
            ShowPackFull(result);
        }
    }

    //-1物品种类已满，-2仓库容量不足
    private void ShowPackFull(int result)
    {
        // Any code other than -1 is reported as a lack of room.
        GameSoundController._instance.PlayOnClickButtonFailedSound();
        if (result == -1)
        {
            GameHintController._instance.ShowError(LanguageController.GetText("tx_code_packTypeFull_tip"));
        }
        else
        {
            GameHintController._instance.ShowError(LanguageController.GetText("tx_code_packRoomFull_tip"));
        }
    }
}
