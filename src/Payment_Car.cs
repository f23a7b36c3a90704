/*
 * Runs the car-buying dialog. Pay(string, int) first filters out blocked states, then loads the
 * chosen car into curCar and opens the confirm panel. Pay() then charges the discounted price,
 * records the car in the knapsack, shifts the date odds and applies the car's reputation and
 * health. CurCostMoney is recomputed on each read from curCar and the player's car discount, so
 * curCar must be set before the panel shows or confirms. Init must run first because every path
 * reads m_Player, and TotalValues sums the money spent until ClearTotalValues zeroes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Payment_Car : MonoBehaviour, IPayment
{
    public string name = "Car";
    private Player m_Player;

    public GameObject objItemPre; //商品预设
    public Text cost_UI;
    public GameObject ObjBG;
    public GameObject notEnough_Obj;
    public Text txItem;
    public Text txProperty;
    public GameObject objBg_Mask;
    public GameObject objNotEnough;
    public GameObject objRedPoint;
    public GameObject objKnapsackRedPoint;
    public long TotalValues;

    public double discount = 1;
    public Payment_Car_Data curCar;

    /// <summary>
    /// Takes the player's car discount, a percentage, off the multiplier. Example: discount 1 and
    /// discountForCar 10 give 0.9, so a 200000 car costs 180000. Convert.ToInt64 rounds the product
    /// to the nearest whole number rather than truncating it.
    /// </summary>
    public long CurCostMoney //当前花费
    {
        get
        {
            double disFactor = discount - m_Player.discountForCar / 100d;
            return System.Convert.ToInt64(curCar.money * disFactor);
        }
    }

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void Cancel()  //取消购买确认
    {
        ObjBG.SetActive(false);
        objBg_Mask.SetActive(false);
        notEnough_Obj.SetActive(false);
    }

    public void Pay()  //购买确认
    {
        // On failure the confirm panel closes, but the mask stays on under the not-enough notice.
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
            // This runs before the money is taken. The price does not depend on money, so the
            // knapsack gets the same amount that is then deducted.
            m_Player.knapsackController.AddKnapsack_Payment_CarMsg(curCar, CurCostMoney, true);
            // The car's date success rate is a percentage that ReaddNullFereWeight takes off the
            // empty-card multiplier. Example: 5 lowers it by 0.05.
            m_Player.m_Payment_Recreation_RollFere.ReaddNullFereWeight(System.Convert.ToSingle(curCar.dateSucceeRate));
            objRedPoint.SetActive(true);
            objKnapsackRedPoint.SetActive(true);
            m_Player.money -= CurCostMoney;
            m_Player.SetYearCount();
            TotalValues += CurCostMoney;
            m_Player.ChangeReputation(curCar.reputarion);
            m_Player.ChangeHealth(curCar.health);
            m_Player.UpdateHealthIcon();
            ObjBG.SetActive(false);
            GameHintController._instance.ShowHintText();
        }
    }

    public void Pay(string str, int m)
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
        // The ill check comes first, so an ill player sees the illness notice even while an event
        // is pending. Only when both checks pass is the car loaded and the panel opened.
        ShowDetailMsg(m);
        ObjBG.SetActive(true);
    }

    private void ShowDetailMsg(int m)
    {
        // m indexes Payment_Car_Datas and matches the button position built in SetButton.
        curCar = GameDataController.Payment_Car_Datas[m];
        txItem.text = string.Format(LanguageController.GetText("tx_code_paymentBuyGoods"), curCar.name);
        cost_UI.text = string.Format(LanguageController.GetText("tx_code_paymentBuyGoodsCost"), CurCostMoney);
        txProperty.text = CheckProperty(curCar);
    }

    /// <summary>
    /// Builds the effect text by appending one localized line for each non-zero stat, using the Add
    /// variant for positive values. A car with all four stats at zero yields an empty string.
    /// </summary>
    private string CheckProperty(Payment_Car_Data prd)  //对当前座驾属性检测
    {
        string curText = string.Empty;
        if (prd.reputarion != 0)
        {
            if (prd.reputarion > 0)
            {
                curText += string.Format(LanguageController.GetText("tx_code_paymentReputationAdd"), prd.reputarion);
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

    public void SetButton(GameObject obj)  //初始化按钮，未解锁的座驾只隐藏，保证按钮索引与数据索引一致
    {
        // Buttons live three levels below this object. Old ones are destroyed first, so repeated
        // calls rebuild the list instead of appending to it.
        Transform parent = transform.GetChild(0).GetChild(0).GetChild(0);
        foreach (Transform child in parent)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < GameDataController.Payment_Car_Datas.Count; i++)
        {
            GameObject preObj = Instantiate(objItemPre, parent);
            Payment_ItemWithIcon pwi = preObj.GetComponent<Payment_ItemWithIcon>();
            pwi.iconName = GameDataController.Payment_Car_Datas[i].iconName.Trim();
            pwi.itemName = GameDataController.Payment_Car_Datas[i].name.Trim();
            int curNum = i;
            pwi.Init(curNum, this);
            if (!GameDataController.Payment_Car_Datas[i].tag_show)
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
}
