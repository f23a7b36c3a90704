/*
 * Drives one industry icon. SetData binds it to an IndustryData, its index in the Player's
 * holdings, the Player and the owning IndustryController, and wires the buy and sell buttons to
 * the controller with the icon itself as argument. UpdateIndustryCountUI reads the holding from
 * the Player to set the state and the price and count texts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 产业界面中的一个行业图标：价格、持股数，买入/卖出按钮
/// </summary>
public class Industry_Type : MonoBehaviour
{
    public Image industryImage_UI;
    public Text name_UI;
    public Text price_UI;
    public Text count_UI;
    public Text priceChange_UI;
    public Button btnBuy;
    public Button btnSale;

    //出售加成标记，买入后清除，每年刷新时重新设置
    [HideInInspector]
    public bool tag_canMul = false;

    private int industryNo;
    //状态在刷新界面时更新，买入界面据此判断本次是否为创立
    private IndustryState m_State;
    private IndustryData m_Data;
    private Player m_Player;
    private IndustryController m_IndustryController;

    public void SetData(int t_No, IndustryData t_Data, Player t_Player, IndustryController t_Controller)
    {
        industryNo = t_No;
        m_Data = t_Data;
        m_Player = t_Player;
        m_IndustryController = t_Controller;
        // Listeners are added on every call; the controller calls SetData once on each newly
        // created icon.
        btnBuy.onClick.AddListener(delegate () { m_IndustryController.OnClickBuy(this); });
        btnSale.onClick.AddListener(delegate () { m_IndustryController.OnClickSale(this); });
    }

    public int GetIndustryNo()
    {
        return industryNo;
    }

    public IndustryData GetData()
    {
        return m_Data;
    }

    public IndustryState GetCurrentState()
    {
        return m_State;
    }

    //当前股价
    public float GetPrice()
    {
        return m_Data.currentPrice;
    }

    //玩家持股平均成本
    public float GetPerPrice()
    {
        return m_Player.GetIndustryPerPrice(industryNo);
    }

    //未持有时为创立，持有后可继续买入
    public void UpdateIndustryCountUI()
    {
        // Zero shares held gives lock_t, which the buy panel treats as founding; any holding gives
        // open.
        m_State = m_Player.GetIndustryTotalCountByNo(industryNo) == 0 ? IndustryState.lock_t : IndustryState.open;
        name_UI.text = m_Data.name;
        price_UI.text = m_Data.currentPrice.ToString("N2");
        count_UI.text = m_Player.GetIndustryTotalCountByNo(industryNo).ToString("N0");
    }

    //显示股价涨跌幅
    public void ShowPriceChange(float rate)
    {
        // Rate 0.3 shows "+30%", -0.05 shows "-5%", and 0 shows "+0%".
        priceChange_UI.text = (rate >= 0 ? "+" : string.Empty) + (rate * 100).ToString("N0") + "%";
    }
}
