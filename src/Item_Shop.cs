/*
 * Represents one item for sale in the shop and the price it sells at this year. The price comes
 * from the item's yearly price through ResetPrice or the name-based SetData, and daily events may
 * scale it further. Clicks forward the entry to ShopController.OnClickItem.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店中的一种物品（预设按物品区分，图标在预设中）。日常事件与天赋也会直接new一个用来送物品
/// </summary>
public class Item_Shop : MonoBehaviour
{
    public Image itemNameImage_UI;
    public Text price_UI;
    public Button btn;

    [HideInInspector]
    public long price;

    private ItemData m_Data;
    private ShopController m_ShopController;
    private Player m_Player;

    public void SetData(ItemData t_Data)
    {
        m_Data = t_Data;
    }

    //按物品名称取数据（用于赠送物品）
    public void SetData(ItemName t_ItemName)
    {
        // Takes the first itemDatas entry with the given name; the price is copied without
        // touching the price text.
        foreach (ItemData data in GameDataController.itemDatas)
        {
            if (data.m_ItemName == t_ItemName)
            {
                m_Data = data;
                break;
            }
        }
        price = m_Data.GetCurrentPrice();
    }

    public ItemData GetData()
    {
        return m_Data;
    }

    public void SetMyShopController(ShopController t_ShopController)
    {
        m_ShopController = t_ShopController;
        btn.onClick.AddListener(OnClickItem);
    }

    public void SetPlayer(Player t_Player)
    {
        m_Player = t_Player;
    }

    //使用本年物品价格
    public void ResetPrice()
    {
        price = m_Data.GetCurrentPrice();
        price_UI.text = price.ToString("N0");
    }

    //日常事件：商店所有物品价格乘以倍数
    public void ResetShopItemPriceForDailyEvent(double multiple)
    {
        // Scales the current price, so two events compound; 1000 with 1.2 gives 1200, and Convert
        // rounds to the nearest whole number.
        price = System.Convert.ToInt64(price * multiple);
        price_UI.text = price.ToString("N0");
    }

    private void OnClickItem()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        m_ShopController.OnClickItem(this);
    }
}
