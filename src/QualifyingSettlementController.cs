/*
 * Handles ranked scoring around one game. SubIntegralOnStarting removes the last-place penalty up
 * front and saves it, so quitting mid-game keeps the loss. At game end, SetMsg restores that
 * amount, applies the real rank's change and refreshes the level, while UpdateLocalQualifyingMsg
 * maps the integral to a level and saves both. Talent point rewards are written after settlement
 * and can be doubled once through ShareOrAdReward, with the buttons toggled to match. Results are
 * reported to the server only when online and the location is known.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全网血脉(排位)结算：积分、段位、天赋点奖励与上报
/// </summary>
public class QualifyingSettlementController : MonoBehaviour
{
    [Header("测试:结算时无视是否跑完全局")]
    public bool tag_testIgnorePlayFullGame = false;
    [HideInInspector]
    public bool tag_PlayFullGame = false;//本局是否跑完全部年份

    public QualifyingSettlementLevelMsg m_QualifyingSettlementLevelMsg;
    public Text txRank;
    public Text txTalentPoint;

    public GameObject objBtnDoubleAd;
    public GameObject objBtnDoubleShare;
    public GameObject objBtnNormalShare;
    public GameObject objBtnOk;

    /// <summary>
    /// 开局时先扣除的积分(结算时加回，中途退出则不加回)
    /// </summary>
    private int subIntegral = 0;
    /// <summary>
    /// 本局获得的天赋点(双倍奖励时再加一次)
    /// </summary>
    private int talentPoint = 0;

    public void Init()
    {
        tag_PlayFullGame = false;
        subIntegral = 0;
        talentPoint = 0;
        // Clears state left from the previous game; the buttons stay hidden until ShowBtn.
        HideBtn();
    }

    /// <summary>
    /// 根据当前积分刷新段位并存档
    /// </summary>
    public void UpdateLocalQualifyingMsg()
    {
        QualifyingController qc = GameDataController._instance.m_QualifyingController;
        // After this the integral never drops below 0.
        if (qc.curIntegral < 0)
        {
            qc.curIntegral = 0;
        }
        //段位从低到高排列，找到积分所在的最高段位
        QualifyingSmallLevel lv = GameDataController.listSmallLevel[0];
        // Example: with floors 0, 100 and 200 and an integral of 150, index 2 fails and index 1
        // matches, so the 100 level is used. If nothing matches, the first level stays.
        for (int i = GameDataController.listSmallLevel.Count - 1; i >= 0; i--)
        {
            if (qc.curIntegral >= GameDataController.listSmallLevel[i].selfLevelPoint)
            {
                lv = GameDataController.listSmallLevel[i];
                break;
            }
        }
        qc.curLv = lv;

        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        data.m_CurQualifyingMsg.curIntegral = qc.curIntegral;
        data.m_CurQualifyingMsg.bigLv = lv.fatherLevel.bigLevel;
        data.m_CurQualifyingMsg.smallLv = lv.smallLevel;
        PlayerPrfsTools.Instance.SaveUserData(data);
    }

    /// <summary>
    /// 获得排名对应的积分变化(青铜、白银段位掉分有保护)
    /// </summary>
    int GetChangePoint(QualifyingRankingData data)
    {
        int changePoint = data.changePoint;
        // Only losses are protected. When the flag is 1 in the Qingtong or Baiyin tier the loss
        // becomes 0; gains and other tiers pass through unchanged.
        if (changePoint < 0)
        {
            switch (GameDataController._instance.m_QualifyingController.curLv.fatherLevel.bigLevel)
            {
                case Qualifying_BigLevel.Qingtong:
                    changePoint = data.qingtongProtect == 1 ? 0 : changePoint;
                    break;
                case Qualifying_BigLevel.Baiyin:
                    changePoint = data.baiyinProtect == 1 ? 0 : changePoint;
                    break;
            }
        }
        return changePoint;
    }

    /// <summary>
    /// 开始全网血脉时先按最后一名扣分(逃跑惩罚)；本局的段位(对手)仍是开局时的段位
    /// </summary>
    public void SubIntegralOnStarting()
    {
        // Uses the entry whose key equals the number of entries, which is the worst rank.
        QualifyingRankingData lastData = GameDataController.dicQualifyingRankingData[GameDataController.dicQualifyingRankingData.Count];
        int changePoint = GetChangePoint(lastData);
        subIntegral = 0;
        // Example: a last-place change of -20 sets subIntegral to 20 and takes 500 down to 480. A
        // protected or positive change deducts nothing.
        if (changePoint < 0)
        {
            subIntegral = -changePoint;
        }
        GameDataController._instance.m_QualifyingController.curIntegral -= subIntegral;
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        data.m_CurQualifyingMsg.curIntegral = GameDataController._instance.m_QualifyingController.curIntegral;
        PlayerPrfsTools.Instance.SaveUserData(data);
    }

    /// <summary>
    /// 游戏结束时结算排名与积分
    /// </summary>
    public void SetMsg()
    {
        HideBtn();
        QualifyingController qc = GameDataController._instance.m_QualifyingController;
        QualifyingMsgController msgController = qc.m_QualifyingMsgController;
        //没跑完全局排名为最后
        if (!tag_PlayFullGame && !tag_testIgnorePlayFullGame)
        {
            msgController.OrderAndShowNoFullGame();
        }
        else
        {
            msgController.OrderAndShow();
        }
        QualifyingMsgPerson player = msgController.GetPlayerPerson();
        player.UpdateMsg();
        msgController.SetPlayerRanking(player.rankNum);
        // The rank number is also the key into the ranking table that supplies the points change
        // and the comment.
        QualifyingRankingData data = GameDataController.dicQualifyingRankingData[player.rankNum];

        //加回开局扣除的积分
        qc.curIntegral += subIntegral;
        subIntegral = 0;
        // Recomputing here makes curLv the pre-game level, so formerLv and the protection check in
        // GetChangePoint both use it. Example: 480 goes back to 500, then a rank change of +30
        // gives 530.
        UpdateLocalQualifyingMsg();

        QualifyingSmallLevel formerLv = qc.curLv;
        int changePoint = GetChangePoint(data);
        qc.curIntegral += changePoint;
        UpdateLocalQualifyingMsg();

        txRank.text = data.comment;
        m_QualifyingSettlementLevelMsg.SetMsg(formerLv, qc.curLv, changePoint);
        gameObject.SetActive(true);
    }

    public void CheckHeartAndGetProvince()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            JsonData JD = new JsonData();
            NetManager.instance.SocketSend("heart_beat", JD);
        }
        // The location is fetched only while it is still unknown; CommitData skips reporting until
        // it is set.
        if (LocationByIP.currentLocation == string.Empty && Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartCoroutine(LocationByIP.instance.GetPlayerLocal());
        }
    }

    /// <summary>
    /// 有天赋点奖励时显示双倍按钮
    /// </summary>
    public void ShowBtn()
    {
        objBtnDoubleAd.SetActive(true);
        objBtnDoubleShare.SetActive(true);
        objBtnNormalShare.SetActive(false);
        objBtnOk.SetActive(true);
    }

    void HideBtn()
    {
        objBtnDoubleAd.SetActive(false);
        objBtnDoubleShare.SetActive(false);
        objBtnNormalShare.SetActive(false);
        objBtnOk.SetActive(false);
    }

    /// <summary>
    /// 记录本局天赋点奖励(已计入存档)
    /// </summary>
    public void WriteTalentPointReward(int point)
    {
        // Only remembers and shows the amount; ShareOrAdReward reads it later.
        talentPoint = point;
        txTalentPoint.text = talentPoint.ToString();
    }

    /// <summary>
    /// 分享或看广告后天赋点翻倍
    /// </summary>
    public void ShareOrAdReward()
    {
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        // Adds talentPoint a second time, and zeroing it afterwards makes any further call add
        // nothing. Example: 3 points are shown as 6.
        ls.sciencePoint += talentPoint;
        PlayerPrfsTools.Instance.SaveUserData(ls);
        txTalentPoint.text = (talentPoint * 2).ToString();
        talentPoint = 0;

        GameSoundController._instance.PlayAchievemtnShowSound();
        GameDataController._instance.m_GameStrartController.RefreshScienceButton();
        objBtnDoubleAd.SetActive(false);
        objBtnDoubleShare.SetActive(false);
        objBtnNormalShare.SetActive(true);
        objBtnOk.SetActive(true);
    }

    //结算时结束界面未激活，由结算界面上报排位成绩
    public void SendMsgToServer(string name, int age, long money, int curIntegral)
    {
        // When offline, the socket is closed and nothing is reported.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没网");
            NetManager.instance.SocketQuit();
            return;
        }
        StartCoroutine(CommitData(name, age, money, curIntegral));
    }

    private IEnumerator CommitData(string name, int age, long money, int curIntegral)
    {
        if (LocationByIP.currentLocation == string.Empty)
        {
            // Without a known province the report is dropped, not retried.
            yield break;
        }
        JsonData JD = new JsonData();
        JD["openid"] = GameDataController._instance.GetGuestId();
        JD["name"] = name;
        JD["age"] = age;
        JD["money"] = money;
        JD["curIntegral"] = curIntegral;
        JD["province"] = LocationByIP.currentLocation;
        JD["plat"] = "android";
        NetManager.instance.SocketSend("report_user_data_qualifying_plat", JD);
    }
}
