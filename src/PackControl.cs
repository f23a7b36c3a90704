/*
 * Manages the warehouse grid: it builds stack objects from per-item prefabs, syncs the grid with
 * the Player's stack list and shows used versus maximum capacity. CreateItemPack puts a stack
 * under the grid at once, before the Player decides whether to keep it. UpdatePack then removes
 * any grid child missing from the list and re-attaches, wires and redraws the rest. Start must run
 * first, since the capacity text reads the Player it finds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 仓库界面：物品格子与容量显示
/// </summary>
public class PackControl : MonoBehaviour
{
    //按ItemName排序的仓库物品预设，顺序与ShopController.item_Shop相同
    public GameObject[] item_Pack;
    public Transform tfContent;
    public Text packCount_UI;
    public SealController m_SealController;
    public BuyPackRoom m_BuyPackRoom;

    private Player m_Player;

    void Start()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        m_SealController.Init();
        m_BuyPackRoom.Init();
    }

    //生成一个仓库物品（放入仓库前），合并或放不下时由调用者销毁
    public Item_Pack CreateItemPack(ItemData t_Data, long count, long totalMoney)
    {
        GameObject obj = Instantiate(RecognizeItemPack(t_Data.m_ItemName), tfContent);
        Item_Pack itemPack = obj.GetComponent<Item_Pack>();
        itemPack.SetData(t_Data, count, totalMoney);
        return itemPack;
    }

    //按玩家仓库列表刷新格子，不在列表中的格子销毁
    public void UpdatePack(List<Item_Pack> items)
    {
        foreach (Transform item in tfContent)
        {
            // Destroy takes effect at the end of the frame, so the loop can keep iterating the
            // children it marks.
            if (!items.Contains(item.GetComponent<Item_Pack>()))
            {
                Destroy(item.gameObject);
            }
        }
        for (int i = 0; i < items.Count; i++)
        {
            // false keeps the stack's local layout values rather than its world position when it
            // joins the grid.
            items[i].transform.SetParent(tfContent, false);
            items[i].SetSealController(m_SealController);
            items[i].UpdateUI();
        }
        UpdatePackCount();
    }

    //容量显示：当前/最大
    public void UpdatePackCount()
    {
        packCount_UI.text = m_Player.GetItemCurrentCount() + "/" + m_Player.item_MaxCount;
    }

    public void DestroyItems()
    {
        foreach (Transform item in tfContent)
        {
            Destroy(item.gameObject);
        }
    }

    private GameObject RecognizeItemPack(ItemName t_Itemname)
    {
        // The mapping follows the prefab array's order, not the enum's: BTC 0, Car 1, Domain 2,
        // Goal 3, Jade 4, Phone 5, Seeds 6, White 7, Gouliang 8, Baobao 9, Wanju 10; a name not
        // listed falls back to index 0.
        GameObject targetObj = item_Pack[0];
        switch (t_Itemname)
        {
            case ItemName.BTC:
                targetObj = item_Pack[0];
                break;
            case ItemName.Car:
                targetObj = item_Pack[1];
                break;
            case ItemName.Domain:
                targetObj = item_Pack[2];
                break;
            case ItemName.Goal:
                targetObj = item_Pack[3];
                break;
            case ItemName.Jade:
                targetObj = item_Pack[4];
                break;
            case ItemName.Phone:
                targetObj = item_Pack[5];
                break;
            case ItemName.Seeds:
                targetObj = item_Pack[6];
                break;
            case ItemName.White:
                targetObj = item_Pack[7];
                break;
            case ItemName.Gouliang:
                targetObj = item_Pack[8];
                break;
            case ItemName.Baobao:
                targetObj = item_Pack[9];
                break;
            case ItemName.Wanju:
                targetObj = item_Pack[10];
                break;
        }
        return targetObj;
    }
}
