using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拍摄筹备面板：电影类型、导演、演员和投资金额
/// </summary>
public class BBC_FilmingOperating : MonoBehaviour
{
    public Button StartFilming;          //开拍按钮
    public BBC_FilmDirector director;    //导演
    public InvestData investData;        //投资数据  null则未投资
    private List<ActorData> usedActorsData = new List<ActorData>();    //已选用的演员
    private Player m_Player;
    private BBC_FilmingTip m_FilmingTip;
    private BBC_FilmingDeal m_FilmingDeal;
    private ToggleController toggleController;
    private BBC_Filming m_Filming;

    public void Init(Player m_Player, BBC_FilmingTip tip, BBC_FilmingDeal deal, ToggleController toggleController, BBC_Filming filming)
    {
        this.m_Player = m_Player;
        m_FilmingTip = tip;
        m_FilmingDeal = deal;
        this.toggleController = toggleController;
        m_Filming = filming;
        investData = null;
        usedActorsData.Clear();
    }

    public List<ActorData> GetUsedActorsData()
    {
        return usedActorsData;
    }

    //滑动条选择投资档位  0档对应 tx_code_investData1
    public void UpdateInvestNum(Slider slider, Text text)
    {
        int index = (int)slider.value;
        investData = new List<InvestData>(GameDataController.m_InvestDataDic.Values)[index];
        text.text = LanguageController.GetText("tx_code_investData" + (index + 1));
    }

    //取消投资
    public void CancelInvest()
    {
        investData = null;
    }

    //电影拍摄完成后  不能再开拍
    public void UpdateFilmFinishUI()
    {
        StartFilming.gameObject.SetActive(false);
    }
}
