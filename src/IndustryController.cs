/*
 * Builds and refreshes the row of industry icons on the industry panel. UpdateIndustryPanel
 * creates one Industry_Type for each entry of GameDataController.IndustryDatas at the start of a
 * game, giving each its list index, the Player and this controller. The yearly refresh and the
 * event refreshes then walk the kept list. Icon buttons call back into OnClickBuy and OnClickSale,
 * which load the chosen icon into the buy or sell panel before showing it. Start must have found
 * the Player before UpdateIndustryPanel runs, since every icon reads its holdings from it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 产业界面（tag: IndustryPanel）：每局生成行业图标，每年刷新，打开买入/卖出界面
/// </summary>
public class IndustryController : MonoBehaviour
{
    public GameObject industryTypePre;
    public Transform tfContent;
    public BuyIndustryController m_BuyIndustryController;
    public SaleIndustryController m_SaleIndustryController;

    private List<Industry_Type> listIndustryType = new List<Industry_Type>();
    private Player m_Player;

    void Start()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        m_BuyIndustryController.Init();
        m_SaleIndustryController.Init();
    }

    //每局开始：按IndustryDatas顺序生成，序号即Player中的产业序号
    public void UpdateIndustryPanel()
    {
        // Old icons are destroyed and the list is cleared, so a new game never keeps icons or
        // references from the previous one.
        foreach (Transform item in tfContent)
        {
            Destroy(item.gameObject);
        }
        listIndustryType.Clear();
        for (int i = 0; i < GameDataController.IndustryDatas.Count; i++)
        {
            Industry_Type industryType = Instantiate(industryTypePre, tfContent).GetComponent<Industry_Type>();
            industryType.SetData(i, GameDataController.IndustryDatas[i], m_Player, this);
            industryType.UpdateIndustryCountUI();
            // Hidden industries are still created and kept in the list, so list positions stay
            // aligned with IndustryDatas.
            industryType.gameObject.SetActive(GameDataController.IndustryDatas[i].tag_show);
            listIndustryType.Add(industryType);
        }
    }

    //每年刷新股价与持股，出售加成重新生效
    public void UpdateIndustryUI()
    {
        foreach (Industry_Type item in listIndustryType)
        {
            // Re-arms the sale bonus flag on every icon, hidden ones included.
            item.tag_canMul = true;
            item.UpdateIndustryCountUI();
            item.gameObject.SetActive(item.GetData().tag_show);
        }
    }

    //事件或天赋改变某行业股价后刷新该行业
    public void UpdateIndustryUIOnlyText(IndustryName industryName, float rate)
    {
        foreach (Industry_Type item in listIndustryType)
        {
            // Every icon with a matching industry is refreshed; rate only changes the shown
            // percentage, not the price.
            if (item.GetData().m_IndustryName == industryName)
            {
                item.UpdateIndustryCountUI();
                item.ShowPriceChange(rate);
            }
        }
    }

    /// <summary>
    /// Returns the live list itself, so callers see the controller's own entries.
    /// </summary>
    public List<Industry_Type> GetIndustryTypesList()
    {
        return listIndustryType;
    }

    public void OnClickBuy(Industry_Type t_Data)
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        m_BuyIndustryController.SetData(t_Data);
        m_BuyIndustryController.gameObject.SetActive(true);
    }

    public void OnClickSale(Industry_Type t_Data)
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        m_SaleIndustryController.SetData(t_Data);
        m_SaleIndustryController.gameObject.SetActive(true);
    }
}
