/*
 * Runs the housing shop. SetButton creates an icon item for each house entry, and an item click
 * calls Pay(string, int). That call refuses while GameDataController.isill or the player's
 * tag_idleAbout is set. Otherwise it stores the house in curHouse and opens the confirm dialog.
 * Pay() then charges the price, puts the house in the knapsack and passes its dateSucceeRate on.
 * It also applies reputation scaled by a shared multiplier that compounds after each purchase,
 * applies health and asks the landlord to check its appear condition. Init must run first, since
 * CurCostMoney reads both the player and curHouse.
 */
using UnityEngine;
using UnityEngine.UI;

public class Payment_DwellingHouse : MonoBehaviour,IPayment {

    public string name = "DwellingHouse";
    private Player m_Player;

    public GameObject objItemPre; //商品预设
    public GameObject objRecreation;
    public Text cost_UI;
    public GameObject ObjBG;
    public GameObject notEnough_Obj;
    public GameObject notNeed_Obj;
    public Text notNeed_Text;
    public Text txItem;
    public Text txProperty;
    public GameObject objBg_Mask;
    public GameObject objNotEnough;
    public GameObject objRedPoint;
    public GameObject objKnapsackRedPoint;
    public long TotalValues;

    public double discount = 1;
    /// <summary>
    /// Set only through SetCurrentValue on a click, and kept after Cancel and after a purchase.
    /// </summary>
    public Payment_DwellingHouse_Data curHouse;
    public long CurCostMoney //当前花费
    {
        get
        {
            // The player's house discount is a percentage subtracted from the multiplier: discount
            // 1 and discountForHouse 20 give 0.8, so a 50000 house costs 40000.
            double disFactor = discount - m_Player.discountForHouse / 100d;
            return System.Convert.ToInt64(curHouse.money * disFactor);
        }
    }
    private Appointment_Ps_TheLandlord ap_TheLandlord;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // Looked up once here so every purchase can make the landlord check its appear condition.
        ap_TheLandlord = GameDataController.Appointment_Persons_Datas[2003] as Appointment_Ps_TheLandlord;
    }

    public void Cancel()  //取消购买确认
    {
        ObjBG.SetActive(false);
        objBg_Mask.SetActive(false);
        notEnough_Obj.SetActive(false);
    }

    public void Pay()  //购买确认
    {
        if (m_Player.money < CurCostMoney)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            ObjBG.SetActive(false);
            objBg_Mask.SetActive(true);
            objNotEnough.SetActive(true);
        }
        else
        {
            GameSoundController._instance.PlayCostMoneySound();
            // Gets the same discounted cost that is deducted below.
            m_Player.knapsackController.AddKnapsack_Payment_DwellingHouseMsg(curHouse, CurCostMoney, true);
            // Passes the house's dateSucceeRate, converted to float, to the player's
            // m_Payment_Recreation_RollFere.
            m_Player.m_Payment_Recreation_RollFere.ReaddNullFereWeight(System.Convert.ToSingle(curHouse.dateSucceeRate));
            objRedPoint.SetActive(true);
            objKnapsackRedPoint.SetActive(true);
            m_Player.money -= CurCostMoney;
            m_Player.SetYearCount();
            TotalValues += CurCostMoney;
            // Reputation uses the multiplier as it was before this purchase, which matches what
            // CheckProperty previewed; the next line then compounds it. Starting at 1 with
            // houseReputationMul 0.8 and reputation 10, successive houses give 10, 8 and 6 (6.4
            // rounded by Convert.ToInt32).
            int curRepu = System.Convert.ToInt32(curHouse.reputarion * GameDataController._instance.m_PaymentController.houseReputationMul_use);
            m_Player.ChangeReputation(curRepu);
            // The multiplier lives on the shared PaymentController, so it persists across
            // purchases and lowers every later preview and purchase.
            GameDataController._instance.m_PaymentController.houseReputationMul_use *= GameDataController._instance.m_PaymentController.houseReputationMul;
            m_Player.ChangeHealth(curHouse.health);
            m_Player.UpdateHealthIcon();
            ObjBG.SetActive(false);
            ap_TheLandlord.CheckAppearCondition();
            GameHintController._instance.ShowHintText();
        }
    }
    public void Pay(string str,int m)
    {
        //基础情况过滤
        if (GameDataController.isill)    //病危，只能接受选择，排除其他行动可能性
        {
            GameHintController._instance.ShowIsill(m_Player.GetCurrentillTime());
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        if (m_Player.tag_idleAbout) //事件触发，只能接受选择，排除其他行动可能性
        {
            string eventMsg = string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutAct"));
            GameHintController._instance.ShowOtherInformEventHint(eventMsg);
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        // ShowDetailMsg stores the house before the dialog appears, because CurCostMoney and all
        // the dialog text read curHouse.
        ShowDetailMsg(m);
        ObjBG.SetActive(true);
    }

    private void ShowDetailMsg(int m)
    {
        SetCurrentValue(GameDataController.Payment_DwellingHouse_Datas[m]);
        txItem.text = string.Format(LanguageController.GetText("tx_code_paymentBuyGoods"), GameDataController.Payment_DwellingHouse_Datas[m].name);
        // The shown price is the discounted CurCostMoney, passed as a plain number into the
        // localized template.
        cost_UI.text = string.Format(LanguageController.GetText("tx_code_paymentBuyGoodsCost"), CurCostMoney);
        txProperty.text = CheckProperty(GameDataController.Payment_DwellingHouse_Datas[m]);

    }

    /// <summary>
    /// Each nonzero attribute adds a localized increase or decrease phrase. Only positive
    /// reputation is scaled by the current multiplier; negative values are passed with their sign.
    /// All zero yields an empty string.
    /// </summary>
    private string CheckProperty(Payment_DwellingHouse_Data prd)  //对当前住房属性检测
    {
        string curText = string.Empty;
        if (prd.reputarion != 0)
        {
            if (prd.reputarion > 0)
            {
                int curRepu = System.Convert.ToInt32(prd.reputarion * GameDataController._instance.m_PaymentController.houseReputationMul_use);
                curText += string.Format(LanguageController.GetText("tx_code_paymentReputationAdd"), curRepu);
            }
            else
            {
                curText += string.Format(LanguageController.GetText("tx_code_paymentReputation"), prd.reputarion);
            }
        }
        if (prd.health != 0)
        {
            if (prd.health > 0)
            {
                curText += string.Format(LanguageController.GetText("tx_code_paymentHealthAdd"), prd.health);
            }
            else
            {
                curText += string.Format(LanguageController.GetText("tx_code_paymentHealth"), prd.health);
            }
        }
        if (prd.childRollProperty != 0)
        {
            if (prd.childRollProperty > 0)
            {
                curText += string.Format(LanguageController.GetText("tx_code_paymentChildPropertyAdd"), prd.childRollProperty);
            }
            else
            {
                curText += string.Format(LanguageController.GetText("tx_code_paymentChildProperty"), prd.childRollProperty);
            }
        }
        if (prd.dateSucceeRate != 0)
        {
            if (prd.dateSucceeRate > 0)
            {
                curText += string.Format(LanguageController.GetText("tx_code_paymentMeetRateAdd"), prd.dateSucceeRate);
            }
            else
            {
                curText += string.Format(LanguageController.GetText("tx_code_paymentMeetRate"), prd.dateSucceeRate);
            }
        }

        return curText;
    }

    private void SetCurrentValue(Payment_DwellingHouse_Data prd)
    {
        curHouse = prd;
    }

    public void SetButton(GameObject obj)  //初始化按钮功能，自动计算按钮数量，通过contentSiazFitter组件自动调整面板高度
    {
        Transform parent = transform.GetChild(0).GetChild(0).GetChild(0);
        foreach (Transform child in parent)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < GameDataController.Payment_DwellingHouse_Datas.Count; i++)
        {
            GameObject preObj = Instantiate(objItemPre, parent);
            Payment_ItemWithIcon pwi = preObj.GetComponent<Payment_ItemWithIcon>();
            // Names are trimmed before Init, which uses iconName to look up the sprite.
            pwi.iconName = GameDataController.Payment_DwellingHouse_Datas[i].iconName.Trim();
            pwi.itemName = GameDataController.Payment_DwellingHouse_Datas[i].name.Trim();
            int curNum= i;
            // Wires the item's click to this shop's Pay(name, index), using the per-iteration copy
            // of the index.
            pwi.Init(curNum,this);
            GameDataController.Payment_DwellingHouse_Datas[i].obj = preObj;
            // Hidden items are still created and stored, so each item's index keeps matching its
            // position in Payment_DwellingHouse_Datas.
            if(!GameDataController.Payment_DwellingHouse_Datas[i].tag_show)
            {
                preObj.SetActive(false);
            }
        }
    }

    public long GetTotalValues()
    {
        return TotalValues;
    }
    public void ClearTotalValues()
    {
        TotalValues = 0;
    }
    /// <summary>
    /// Returns the house last chosen in the dialog, whether or not it was bought.
    /// </summary>
    public Payment_DwellingHouse_Data GetCurHouse()
    {
        return curHouse;
    }
}
