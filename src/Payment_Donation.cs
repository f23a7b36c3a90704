/*
 * Runs the donation shop. SetButton builds one button per donation entry, and a click passes that
 * entry's index to Pay(string, int). If GameDataController.isill or the player's tag_idleAbout is
 * set, that call refuses. Otherwise it copies the entry's cost, reputation and health into the
 * selection fields and opens the confirm dialog. Pay() then either charges the discounted cost,
 * applies the effects and adds the cost to TotalValues, or shows the not-enough panel. Both paths,
 * like Cancel, clear the selection. Init must run first so the player reference is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Payment_Donation : MonoBehaviour, IPayment
{
    [HideInInspector]
    public string name = "Donation";

    private Player m_Player;

    public GameObject objDonation;
    public Text cost_UI;
    public GameObject ObjBG;
    public GameObject notEnough_Obj;
    public GameObject notNeed_Obj;
    public Text notNeed_Text;
    public Text txItem;
    public Text txProperty;
    public GameObject objBg_Mask;
    public GameObject objNotEnough;
    /// <summary>
    /// Running sum of each successful donation's charged cost; only Pay() adds to it, and
    /// ClearTotalValues sets it back to zero.
    /// </summary>
    public long TotalValues;

    /// <summary>
    /// Multiplier applied each time CurCostMoney is read, so 1 charges the full price.
    /// </summary>
    public double discount = 1;

    private long curCostMoney;  //原始金额
    public long CurCostMoney  //实际金额
    {
        get
        {
            // Convert.ToInt64 rounds to nearest with halves to even: a cost of 1000 at discount
            // 0.85 reads 850, and 1005 at 0.5 reads 502.
            return System.Convert.ToInt64(curCostMoney*discount);
        }
        set
        {
            curCostMoney = value;
        }
    }
    private int curReputation;
    private int curHealth;
    private long defaultCost;
    private string curName = string.Empty;  //名称

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void Cancel()
    {
        CurCostMoney = 0;
        defaultCost = 0;
        curReputation = 0;
        curHealth = 0;
        curName = string.Empty;
        ObjBG.SetActive(false);
        objBg_Mask.SetActive(false);
        notEnough_Obj.SetActive(false);
        GameSoundController._instance.PlayOnClickButtonCloseSound();
    }

    public void Pay()  //购买确认
    {
        // The check uses the discounted cost, the same amount deducted below.
        if(m_Player.money < CurCostMoney)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            ObjBG.SetActive(false);
            objNotEnough.SetActive(true);
            CurCostMoney = 0;
            defaultCost = 0;
            curReputation = 0;
            curHealth = 0;
            curName = string.Empty;
        }
        else
        {
            GameSoundController._instance.PlayCostMoneySound();
            m_Player.money -= CurCostMoney;
            m_Player.SetYearCount();
            // The deduction and this sum must run before CurCostMoney is zeroed below, or they
            // would use zero.
            TotalValues += CurCostMoney;
            m_Player.ChangeReputation(curReputation);
            m_Player.ChangeHealth(curHealth);
            m_Player.UpdateHealthIcon();
            CurCostMoney = 0;
            defaultCost = 0;
            curReputation = 0;
            curHealth = 0;
            curName = string.Empty;
            objBg_Mask.SetActive(false);
            ObjBG.SetActive(false);
            GameHintController._instance.ShowHintText();
        }
    }

    public void Pay(string str,int m)  //商品索引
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
        objBg_Mask.SetActive(true);
        // The dialog is filled before it is activated, so it opens showing the chosen entry.
        ShowDetailMsg(m);
        ObjBG.SetActive(true);
    }

    private void ShowDetailMsg(int m)
    {
        SetCurrentValue(GameDataController.Payment_Donation_Datas[m]);
        txItem.text = "您要消费“" + GameDataController.Payment_Donation_Datas[m].name + "”吗？";
        // Reads CurCostMoney after SetCurrentValue has stored the raw cost, so the discounted
        // price is shown; "N0" adds group separators and drops decimals.
        cost_UI.text = "您将要花费 " + CurCostMoney.ToString("N0");
        txProperty.text = CheckProperty(GameDataController.Payment_Donation_Datas[m]);

    }

    /// <summary>
    /// Each nonzero value adds an increase phrase or a decrease phrase with the magnitude, so
    /// reputation -5 reads as a decrease of 5; both zero yields an empty string.
    /// </summary>
    private string CheckProperty(Payment_Donation_Data prd)  //对当前捐赠属性检测
    {
        string curText = string.Empty;
        if(prd.reputarion != 0)
        {
            if(prd.reputarion > 0)
            {
                curText += "名声加" + prd.reputarion + " ";
            }
            else
            {
                curText += "名声减" + -prd.reputarion + " ";
            }
        }
        if(prd.health != 0)
        {
            if(prd.health > 0)
            {
                curText += "健康加" + prd.health + " ";
            }
            else
            {
                curText += "健康减" + -prd.health + " ";
            }
        }
        return curText;
    }

    private void SetCurrentValue(Payment_Donation_Data prd)
    {
        curName = prd.name;
        CurCostMoney = prd.money;
        defaultCost = prd.money;
        curReputation = prd.reputarion;
        curHealth = prd.health;
    }

    public void SetButton(GameObject obj)  //初始化按钮功能，自动计算按钮数量，通过contentSiazFitter组件自动调整面板高度
    {
        // Buttons live under the first child three levels down. Old ones are destroyed first, but
        // Unity destroys at frame end, so they still exist while the new ones are added.
        Transform parent = this.transform.GetChild(0).GetChild(0).GetChild(0);
        foreach (Transform child in parent)
        {
            Object.Destroy(child.gameObject);
        }
        for (int i = 0;i < GameDataController.Payment_Donation_Datas.Count;i++)
        {
            GameObject preObj = Instantiate(obj, parent);
            preObj.transform.GetChild(0).GetComponent<Text>().text = GameDataController.Payment_Donation_Datas[i].name;
            GameDataController.Payment_Donation_Datas[i].objBtn = preObj;
            string temp = GameDataController.Payment_Donation_Datas[i].name.Trim();
            // A per-iteration copy, so each listener passes its own index rather than the shared
            // loop variable's final value.
            int curNum = i;
            preObj.GetComponent<Button>().onClick.AddListener(delegate () { Pay(temp, curNum); });
            preObj.GetComponent<Button>().onClick.AddListener(GameSoundController._instance.PlayOnClickButtonSound);
            // Odd-indexed buttons are flipped about the Y axis and their label is flipped back, so
            // the two turns cancel and the text still reads forwards.
            if (i%2 == 1)
            {
                preObj.transform.localRotation = Quaternion.Euler(0, 180, 0);
                preObj.transform.GetChild(0).localRotation = Quaternion.Euler(0, 180, 0);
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
