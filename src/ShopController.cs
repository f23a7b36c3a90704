/*
 * Builds and manages the list of shop entries under this transform. Start finds the Player-tagged
 * object and prepares the hidden buy panel. UpdateShop destroys the existing entries and
 * instantiates one prefab per item in GameDataController's currentItems. It wires each Item_Shop
 * to its data, to this controller and to the player, and tracks it in m_ShopItems. Clicking an
 * entry passes it to the buy panel and shows the panel, and a daily-event multiplier can be
 * applied to every entry's price.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopController: MonoBehaviour
{
    /// <summary>
    /// Prefabs indexed by item kind in the order RecognizeItemShop expects: BTC, Car, Domain, Goal,
    /// Jade, Phone, Seeds, White, Gouliang, Baobao, Wanju, at indices 0 to 10.
    /// </summary>
    public GameObject[] item_Shop;
    public GameObject buy_UI;
    private BuyController item_BuyController;
    /// <summary>
    /// Mirrors the children created by UpdateShop and is cleared whenever those children are
    /// destroyed.
    /// </summary>
    private List<Item_Shop> m_ShopItems = new List<Item_Shop>();
    private Player m_Player;

    // Start is called before the first frame update
    void Start()
    {
        // An object tagged Player with a Player component must exist before any UpdateShop call,
        // because UpdateShop uses m_Player straight away.
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        buy_UI.SetActive(false);
        item_BuyController = buy_UI.GetComponent<BuyController>();
        // The buy panel is initialised while inactive, before any OnClickItem gives it data.
        item_BuyController.Init();
    }
    // Update is called once per frame
    void Update()
    {

    }
    //生成物品
    public void UpdateShop()
    {
        m_Player.ClosePackRedPoint();
        // Destroy takes effect at the end of the frame, so the old children are still under
        // transform for the rest of this frame.
        foreach (Transform item in transform)
        {
            GameObject.Destroy(item.gameObject);
        }
        m_ShopItems.Clear();
        int jadeIndex = 0;
        for (int i = 0; i < GameDataController._instance.currentItems.Count; i++)
        {
            GameObject m_Item = RecognizeItemShop(GameDataController._instance.currentItems[i].m_ItemName);
            GameObject itemObj = Instantiate(m_Item, transform);
            itemObj.transform.SetParent(transform, true);
            Item_Shop m_ItemShop = itemObj.GetComponent<Item_Shop>();
            
            // The price is recalculated on the shared item data before SetData, so the entry shows
            // the up-to-date value.
            GameDataController._instance.currentItems[i].CalculateCurrentPrice();
            m_ItemShop.SetData(GameDataController._instance.currentItems[i]);
            m_ItemShop.SetMyShopController(this);
            m_ItemShop.SetPlayer(m_Player);

            m_ItemShop.ResetPrice();
            if (m_ItemShop.GetData().m_ItemName == ItemName.Jade)
            {
                jadeIndex++;
            }
            m_ShopItems.Add(m_ItemShop);

        }
    }

    public void ChangeAllShopItemPrice(double multiple)
    {
        // Walks the actual children rather than m_ShopItems, so every child must carry an
        // Item_Shop component.
        foreach (Transform item in transform)
        {
            Item_Shop shopItem = item.GetComponent<Item_Shop>();
            shopItem.ResetShopItemPriceForDailyEvent(multiple);
        }
    }
    
    public void OnClickItem(Item_Shop t_data)
    {
        item_BuyController.SetData(t_data);
        buy_UI.SetActive(true);
        
    }
    public List<Item_Shop> GetMShopItems()
    {
        return m_ShopItems;
    }

    private GameObject RecognizeItemShop(ItemName t_Itemname)
    {
        // An empty prefab array returns null. Each case indexes the array directly, so it needs 11
        // entries to cover Wanju.
        if(item_Shop.Length <= 0)
        {
            return null;
        }
        // Fallback for item names not listed in the switch.
        GameObject targetObj = item_Shop[0];
        switch (t_Itemname)
        {
            case ItemName.BTC:
                targetObj = item_Shop[0];
                break;
            case ItemName.Car:
                targetObj = item_Shop[1];
                break;
            case ItemName.Domain:
                targetObj = item_Shop[2];
                break;
            case ItemName.Goal:
                targetObj = item_Shop[3];
                break;
            case ItemName.Jade:
                targetObj = item_Shop[4];
                break;
            case ItemName.Phone:
                targetObj = item_Shop[5];
                break;
            case ItemName.Seeds:
                targetObj = item_Shop[6];
                break;
            case ItemName.White:
                targetObj = item_Shop[7];
                break;
            case ItemName.Gouliang:
                targetObj = item_Shop[8];
                break;
            case ItemName.Baobao:
                targetObj = item_Shop[9];
                break;
            case ItemName.Wanju:
                targetObj = item_Shop[10];
                break;
        }
        return targetObj;
    }
    /// <summary>
    /// Same teardown as the start of UpdateShop, but without rebuilding the list.
    /// </summary>
    public void DestroyItems()
    {
        foreach (Transform item in transform)
        {
            GameObject.Destroy(item.gameObject);
        }
        m_ShopItems.Clear();
    }
}
