/*
 * Turns numeric special-event ids into effects. GetSpecialEvent appends the matching private
 * method to a choice's or result's delSpecialEvent, and the effect runs only when that delegate is
 * later invoked. Effects grant shop items or pack space, raise industry share prices, give the
 * player a car or house, or scale all shop prices. They read game data from GameDataController and
 * act through the referenced player and controllers. Init must run first so that m_Player is the
 * tagged scene Player, and an unknown id attaches a logging stub instead of an effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyEvent_SpecialEvent : MonoBehaviour
{
    public Player m_Player;

    public UIController m_UIController;

    public IndustryController m_IndustryController;

    public BuyController m_BuyController;

    public ShopController m_shop;

    public GameObject objPayment_Car_RedPoint;

    public GameObject objPayment_DwellingHouse_RedPoint;

    public GameObject objKnapsackRedPoint;

    public void Init()
    {
        // Overwrites any inspector-assigned player with the component on the object tagged
        // "Player".
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void GetSpecialEvent(DailyEvent_ChoiceAndResult_Base target)
    {
        // Ids are grouped by effect kind in the regions below; the same id always binds the same
        // method.
        switch (target.specialEventID)
        {
            #region 添加商品
            case 1001:
                {
                    target.delSpecialEvent += AddShopItem1001;
                }
                break;

            case 1002:
                {
                    target.delSpecialEvent += AddShopItem1002;
                }
                break;

            case 1004:
                {
                    target.delSpecialEvent += AddShopItem1004;
                }
                break;
            #endregion

            #region 添加房间
            case 1003:
                {
                    target.delSpecialEvent += AddRoom1003;
                }
                break;

            case 1005:
                {
                    target.delSpecialEvent += AddRoom1005;
                }
                break;
            #endregion

            #region 添加公司当前股票价格
            case 2001:
                {
                    target.delSpecialEvent += IncreseIndustryCurrentPrice2001;
                }
                break;

            case 2002:
                {
                    target.delSpecialEvent += IncreseIndustryCurrentPrice2002;
                }
                break;

            case 2003:
                {
                    target.delSpecialEvent += IncreseIndustryCurrentPrice2003;
                }
                break;
            #endregion

            #region 添加背包物品
            case 2004:
                {
                    target.delSpecialEvent += AddKnapsackItem2004;
                }
                break;
            #endregion

            #region 添加购物项
            case 2005:
                {
                    target.delSpecialEvent += AddShopItem2005;
                }
                break;

            case 2006:
                {
                    target.delSpecialEvent += AddShopItem2006;
                }
                break;
            #endregion

            #region 添加公司当前股票价格
            case 3001:
                {
                    target.delSpecialEvent += IncreseIndustryCurrentPrice3001;
                }
                break;

            #endregion

            #region 添加背包物品
            case 3002:
                {
                    target.delSpecialEvent += AddKnapsackItem3002;
                }
                break;
            #endregion

            #region 添加公司当前股票价格
            case 3003:
                {
                    target.delSpecialEvent += IncreseIndustryCurrentPrice3003;
                }
                break;

            #endregion

            #region 添加购物项
            case 3004:
                {
                    target.delSpecialEvent += AddShopItem3004;
                }
                break;
            #endregion

            #region 商店物品全面涨价
            case 4001:
                {
                    target.delSpecialEvent += ResetAllShopItemPrice4001;
                }
                break;
            #endregion

            default:
                {
                    // The lambda captures target, so the logged id is read from target when the
                    // delegate runs.
                    target.delSpecialEvent += delegate { GetSpecialEventFail(target.specialEventID); };
                }
                break;
        }
    }

    #region SpecialEvent区间
    private void AddShopItem1001()
    {
        AddShopItem(ItemName.White, 10);
    }
    private void AddShopItem1002()
    {
        AddShopItem(ItemName.Jade, 15);
    }
    private void AddRoom1003()
    {
        // The pack count display is refreshed right after the room change so the UI matches.
        m_Player.BuyPackRoom(10, 0);
        m_Player.m_Pack.UpdatePackCount();
    }
    private void AddShopItem1004()
    {
        AddShopItem(ItemName.Phone, 15);
    }
    private void AddRoom1005()
    {
        m_Player.BuyPackRoom(5, 0);
        m_Player.m_Pack.UpdatePackCount();
    }

    private void IncreseIndustryCurrentPrice2001()
    {
        IncreaseIndustryPriceDefualt(IndustryName.Game, 0.3f);
    }

    private void IncreseIndustryCurrentPrice2002()
    {
        IncreaseIndustryPriceDefualt(IndustryName.Drink, 0.3f);
    }

    private void IncreseIndustryCurrentPrice2003()
    {
        IncreaseIndustryPriceDefualt(IndustryName.Elec, 0.3f);
    }

    private void AddKnapsackItem2004()
    {
        AddKnapsackItem("Car", 1006);
    }

    private void AddShopItem2005()
    {
        AddShopItem(ItemName.Phone, 100);
    }

    private void AddShopItem2006()
    {
        AddShopItem(ItemName.Domain, 30);
    }

    private void IncreseIndustryCurrentPrice3001()
    {
        // The integer 2 is widened to the float parameter.
        IncreaseIndustryPriceDefualt(IndustryName.Online, 2);
    }

    private void AddKnapsackItem3002()
    {
        AddKnapsackItem("DwellingHouse", 1007);
    }

    private void IncreseIndustryCurrentPrice3003()
    {
        // Five separate recalculations, each also refreshing that industry's text.
        IncreaseIndustryPriceDefualt(IndustryName.Drink, 0.2f);
        IncreaseIndustryPriceDefualt(IndustryName.Elec, 0.2f);
        IncreaseIndustryPriceDefualt(IndustryName.Estate, 0.2f);
        IncreaseIndustryPriceDefualt(IndustryName.Game, 0.2f);
        IncreaseIndustryPriceDefualt(IndustryName.Online, 0.2f);
    }

    private void AddShopItem3004()
    {
        AddShopItem(ItemName.BTC, 20);
    }

    private void ResetAllShopItemPrice4001()
    {
        // 2 is passed through as the double multiple to the shop controller.
        ResetAllShopItemPrice(2);
    }

    private void GetSpecialEventFail(int specialEventID)
    {
        Debug.Log("不含有代号为 " + specialEventID + " 的日常事件特殊方法");
    }
    #endregion

    /// <summary>
    /// 增加公司股价默认方法
    /// </summary>
    /// <param name="industryName">公司名</param>
    /// <param name="incresePrice">增加的股价</param>
    private void IncreaseIndustryPriceDefualt(IndustryName industryName, float incresePrice)
    {
        // IndustryName.Null marks "not found" until a matching entry is seen.
        IndustryName foundName = IndustryName.Null;
        float newAdd = 0;
        // The loop does not stop at a match; if several entries share the name, each is
        // recalculated and the last newAdd is shown.
        foreach (IndustryData data in GameDataController.IndustryDatas)
        {
            if (data.m_IndustryName == industryName)
            {
                newAdd = data.RecalculatePriceData(industryName, incresePrice);
                foundName = industryName;
            }
        }

        // When no entry matches, only a log is written and the UI is left as is.
        if (foundName == IndustryName.Null)
        {
            Debug.Log("添加公司当前股价通用方法中不存在相应股票");
            return;
        }

        m_IndustryController.UpdateIndustryUIOnlyText(foundName, newAdd);
    }

    private void AddKnapsackItem(string type, int ID)
    {
        try
        {
            // A type string other than "Car" or "DwellingHouse" matches no case and does nothing.
            switch (type)
            {
                case "Car":
                    {
                        Payment_Car_Data curPayment_Car_Data = null;
                        // Linear search; with duplicate IDs the last match wins.
                        foreach (var item in GameDataController.Payment_Car_Datas)
                        {
                            if (item.ID == ID)
                            {
                                curPayment_Car_Data = item;
                            }
                        }
                        // If no car had the ID, the variable is still null here. The exception
                        // this raises is caught below and logged with the ID.
                        m_Player.knapsackController.AddKnapsack_Payment_CarMsg(curPayment_Car_Data, curPayment_Car_Data.money, false);
                        // The field name reputarion is used as declared. After adding the car, the
                        // item's reputation is applied and the car and knapsack badges are lit.
                        m_Player.ChangeReputation(curPayment_Car_Data.reputarion);
                        m_Player.SetYearCount();
                        objPayment_Car_RedPoint.SetActive(true);
                        objKnapsackRedPoint.SetActive(true);
                    }
                    break;

                case "DwellingHouse":
                    {
                        Payment_DwellingHouse_Data curPayment_DwellingHouse_Data = null;
                        foreach (var item in GameDataController.Payment_DwellingHouse_Datas)
                        {
                            if (item.ID == ID)
                            {
                                curPayment_DwellingHouse_Data = item;
                            }
                        }
                        // The house path mirrors the car path: same null handling, reputation
                        // change, year count and badge updates.
                        m_Player.knapsackController.AddKnapsack_Payment_DwellingHouseMsg(curPayment_DwellingHouse_Data, curPayment_DwellingHouse_Data.money, false);
                        m_Player.ChangeReputation(curPayment_DwellingHouse_Data.reputarion);
                        m_Player.SetYearCount();
                        objPayment_DwellingHouse_RedPoint.SetActive(true);
                        objKnapsackRedPoint.SetActive(true);
                    }
                    break;
            }
        }
        catch
        {
            Debug.Log("日常事件添加背包物品 " + ID + " 失败，请检查输入的ID是否有误");
        }
    }
    /// <summary>
    /// 添加商品的默认方法
    /// </summary>
    /// <param name="ShopItemName"></param>
    /// <param name="Num"></param>
    private void AddShopItem(ItemName ShopItemName, int Num)
    {
        // Each entry's Value is checked. The first item matching the name is bought Num times
        // through BuyController, and the method returns before the fallback below.
        foreach (var item in GameDataController.itemMidDatas)
        {
            if (item.Value.m_ItemName == ShopItemName)
            {
                Item_Shop itemData = new Item_Shop();

                itemData.SetData(ShopItemName);
                m_BuyController.BuyItemForAppointment(itemData, Num, true);

                return;
            }
        }
        // Fallback for items not in itemMidDatas: cash is paid instead. Example: Num 15 with
        // notChooseGoodPrice 20 adds 300 money. The loop does not break, so each matching entry
        // pays again. A name found in neither collection changes nothing.
        foreach (var item in GameDataController.itemDatas)
        {
            if (item.m_ItemName == ShopItemName)
            {
                long gain = Num * GameDataController._instance.notChooseGoodPrice;
                m_Player.money += gain;

                // The hint appears only while the flag is set, and the flag is cleared, so one
                // hint covers one setting of it. N0 formats the gain with group separators.
                if (GameDataController._instance.tag_sellNotChooseGoods)
                {
                    GameDataController._instance.tag_sellNotChooseGoods = false;
                    GameHintController._instance.ShowOtherInformEventHint(string.Format(LanguageController.GetText("tx_code_NohaveSeal"), item.name, gain.ToString("N0")), true, true, false, HintType_Other.Common);
                }
            }
        }
    }

    /// <summary>
    /// 商店物品全面涨X倍价格方法
    /// </summary>
    /// <param name="multiple"></param>
    private void ResetAllShopItemPrice(double multiple)
    {
        // Every shop item's price change is handled by ChangeAllShopItemPrice.
        m_shop.ChangeAllShopItemPrice(multiple);
    }
}
