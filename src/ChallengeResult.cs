/*
 * Produces one challenge outcome. SetMsg rolls a rival value, reads the player's matching figure,
 * decides the win, fills the texts and shows the panel with the close button hidden. The result is
 * held in tag_win until Close passes it to the challenge controller, so Close has to follow
 * SetMsg.
 */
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
        // The rival value is uniform over [min, max]: with min 100, max 300 and Random.value 0.25,
        // the rival gets 100 + 50 = 150.
        long rivalValue = item.min + Convert.ToInt64((item.max - item.min) * (double)UnityEngine.Random.value);
        long playerValue = GetPlayerValue(item);

        //测试用：必赢；排名越小越好
        bool rank = item.sortEnum == ChallengeSort.BallTeamRank || item.sortEnum == ChallengeSort.BoxOfficeRank;
        // For the two rank types a lower number is better, so the player wins when their rank is
        // less than or equal to the rival's; every other type needs greater or equal. The
        // controller's test flag forces a win.
        tag_win = m_ChallengeController.tag_testWin || (rank ? playerValue <= rivalValue : playerValue >= rivalValue);

        txName.text = item.name;
        txWord.text = item.word;
        txRivalValue.text = rivalValue.ToString("N0");
        txPlayerValue.text = playerValue.ToString("N0");
        objWin.SetActive(tag_win);
        objLose.SetActive(!tag_win);
        objBtnClose.SetActive(false);
        gameObject.SetActive(true);
    }

    long GetPlayerValue(ChallengeItem item)
    {
        switch (item.sortEnum)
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
            case ChallengeSort.BallTeamRank:
                //没有球队时排在最后之后
                int champion = GameDataController._instance.m_BBC_BallTeamController.GetBestChampionNum();
                // With no championships the player gets max + 1. A rival value never exceeds max,
                // so this always loses.
                return champion == 0 ? item.max + 1 : champion;
            default:
                // Every other value, None included, is treated as box office rank.
                return GetBoxOfficeRank(item.max);
        }
    }

    /// <summary>
    /// 票房排名：最好一部完成影片占本年总票房（单位亿）的份额，分成count档（同球队名次算法）；没有影片时排在最后之后
    /// </summary>
    long GetBoxOfficeRank(long count)
    {
        long best = 0;
        foreach (BBC_Filming film in BBC_FilmingController.m_FinishFilmDic.Values)
        {
            best = Math.Max(best, film.m_finishFilmData.boxOffice);
        }
        if (best == 0)
        {
            return count + 1;
        }
        long total = GameDataController._instance.m_BBC_FilmingController.l_totalBoxOffice * 100000000;
        // Example: best film 2e8, l_totalBoxOffice 10 (so 1e9), count 5 gives (1 - 0.2) * 5 = 4,
        // which is rank 4. A film that takes the whole total gives 0, which is raised to 1.
        return Math.Max(1, (long)Mathf.Ceil((1 - (float)best / total) * count));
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
