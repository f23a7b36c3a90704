/*
 * Runs the recreation purchase dialog in two steps. Pay(string, int) checks the blocking states,
 * prices the chosen entry with this object's discount, stores cost, reputation and health in
 * pending fields, and opens the panel. Pay() then charges those pending values and applies the
 * effects. The pending fields are zeroed after every confirm and on Cancel, so each confirmation
 * needs a fresh selection. SetButton builds one button per data row, and its click calls
 * Pay(string, int) with that row's index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Payment_Recreation : MonoBehaviour, IPayment
{
    [HideInInspector]
    public string name = "Recreation";

    private Player m_Player;

    public Text cost_UI;
    public GameObject ObjBG;
    public GameObject notEnough_Obj;
    public Text txItem;
    public Text txProperty;
    public GameObject objBg_Mask;
    public GameObject objNotEnough;
    public long TotalValues;

    public double discount = 1;

    /// <summary>
    /// Pending purchase filled by Pay(string, int). Zero here means nothing is selected.
    /// </summary>
    private long curCostMoney;
    private int curReputation;
    private int curHealth;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void Cancel()
    {
        curCostMoney = 0;
        curReputation = 0;
        curHealth = 0;
        ObjBG.SetActive(false);
        objBg_Mask.SetActive(false);
        notEnough_Obj.SetActive(false);
        GameSoundController._instance.PlayOnClickButtonCloseSound();
    }

    public void Pay()  //购买确认
    {
        if (m_Player.money < curCostMoney)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            ObjBG.SetActive(false);
            // Unlike the success path, this path leaves the mask on under the not-enough notice.
            objNotEnough.SetActive(true);
        }
        else
        {
            GameSoundController._instance.PlayCostMoneySound();
            m_Player.money -= curCostMoney;
            m_Player.SetYearCount();
            TotalValues += curCostMoney;
            m_Player.ChangeReputation(curReputation);
            m_Player.ChangeHealth(curHealth);
            m_Player.UpdateHealthIcon();
            objBg_Mask.SetActive(false);
            ObjBG.SetActive(false);
            GameHintController._instance.ShowHintText();
        }
        // Cleared whether or not the purchase succeeded.
        curCostMoney = 0;
        curReputation = 0;
        curHealth = 0;
    }

    public void Pay(string str, int m)  //商品索引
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
        Payment_Recreation_Data prd = GameDataController.Payment_Recreation_Datas[m];
        // Example: money 5000 with discount 0.8 gives 4000. Convert.ToInt64 rounds the product to
        // the nearest whole number.
        curCostMoney = System.Convert.ToInt64(prd.money * discount);
        curReputation = prd.reputarion;
        curHealth = prd.health;
        txItem.text = string.Format(LanguageController.GetText("tx_code_paymentBuyGoods"), prd.name);
        cost_UI.text = string.Format(LanguageController.GetText("tx_code_paymentBuyGoodsCost"), curCostMoney);
        txProperty.text = CheckProperty(prd);
        objBg_Mask.SetActive(true);
        ObjBG.SetActive(true);
    }

    /// <summary>
    /// Same pattern as the car's check, but only reputation and health are listed, because this
    /// data row has only those two effects.
    /// </summary>
    private string CheckProperty(Payment_Recreation_Data prd)  //对当前娱乐属性检测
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
        return curText;
    }

    public void SetButton(GameObject obj)  //每行一个按钮，与Payment_Donation相同
    {
        // Each row's button is a copy of the passed obj rather than a stored prefab. Old children
        // are destroyed first, so a rebuild does not duplicate rows.
        Transform parent = transform.GetChild(0).GetChild(0).GetChild(0);
        foreach (Transform child in parent)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < GameDataController.Payment_Recreation_Datas.Count; i++)
        {
            GameObject preObj = Instantiate(obj, parent);
            preObj.transform.GetChild(0).GetComponent<Text>().text = GameDataController.Payment_Recreation_Datas[i].name;
            string temp = GameDataController.Payment_Recreation_Datas[i].name.Trim();
            // These are copied into per-iteration locals because the lambda captures variables.
            // The shared loop variable i would hold the list count by the time a button is
            // clicked.
            int curNum = i;
            preObj.GetComponent<Button>().onClick.AddListener(delegate () { Pay(temp, curNum); });
            // The click sound is a separate listener, so it plays even when Pay(string, int)
            // rejects the click.
            preObj.GetComponent<Button>().onClick.AddListener(GameSoundController._instance.PlayOnClickButtonSound);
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
