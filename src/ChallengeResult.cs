using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挑战结果面板：对手的数值在min到max之间随机，玩家数值不低于对手即胜。
/// 动画结束时ChallengeAniEvent调用ShowCloseBtn，关闭时把结果交给ChallengeController。
/// </summary>
public class ChallengeResult : MonoBehaviour
{
    public ChallengeController m_ChallengeController;
    public Player m_Player;

    public Text txName;
    public Text txWord;
    public Text txRivalValue;
    public Text txPlayerValue;
    public GameObject objWin;
    public GameObject objLose;
    public GameObject objBtnClose;

    private bool tag_win;

    public void SetMsg(ChallengeItem item)
    {
        long rivalValue = item.min + Convert.ToInt64((item.max - item.min) * (double)UnityEngine.Random.value);
        long playerValue = GetPlayerValue(item.sortEnum);

        //测试用：必赢
        tag_win = m_ChallengeController.tag_testWin || playerValue >= rivalValue;

        txName.text = item.name;
        txWord.text = item.word;
        txRivalValue.text = rivalValue.ToString("N0");
        txPlayerValue.text = playerValue.ToString("N0");
        objWin.SetActive(tag_win);
        objLose.SetActive(!tag_win);
        objBtnClose.SetActive(false);
        gameObject.SetActive(true);
    }

    long GetPlayerValue(ChallengeSort sort)
    {
        switch (sort)
        {
            case ChallengeSort.TotalMoney:
                return m_Player.GetTotalMoney();
            case ChallengeSort.Room:
                return m_Player.item_MaxCount;
            case ChallengeSort.HouseValue:
                return m_Player.knapsackController.GetHouseValue();
            case ChallengeSort.CompanyEarning:
                return m_Player.eachIncomeMoney;
            case ChallengeSort.CompanyAsset:
                return m_Player.GetTotalIndustryMoney();
            case ChallengeSort.Reputation:
                return m_Player.GetReputation();
            default:
                //球队排名、票房排名：属于后续的商业帝国部分
                throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 动画事件：结果动画播完才能关闭
    /// </summary>
    public void ShowCloseBtn()
    {
        objBtnClose.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        m_ChallengeController.CompareResult(tag_win);
    }
}
