/*
 * Settles a season once when a new one starts. CheckSeasonReward tells whether the save is behind
 * the target season. ShowTable_Lv resets the level from the reward table, awards a medal for the
 * Wangzhe tier, saves the new season and shows the old and new levels. Close then moves on to zone
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全网血脉赛季结算奖励(新赛季段位重置、王者勋章)
/// </summary>
public class QualifyingReward : MonoBehaviour
{
    public Image iconFormerBigLv;
    public Image iconFormerSmallLv;
    public Text txFormerLv;
    public Image iconNewBigLv;
    public Image iconNewSmallLv;
    public Text txNewLv;
    public GameObject objWangzheMedal;

    /// <summary>
    /// 存档赛季早于当前赛季时需要结算
    /// </summary>
    public bool CheckSeasonReward()
    {
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        return data.curSeason < GameDataController._instance.m_QualifyingController.targetSeason;
    }

    /// <summary>
    /// 显示赛季结算：按奖励表重置段位，王者段位获得勋章，存入当前赛季
    /// </summary>
    public void ShowTable_Lv()
    {
        QualifyingController qc = GameDataController._instance.m_QualifyingController;
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        QualifyingSmallLevel formerLv = qc.curLv;
        // Maps the current level's ID through the reward table to a target level ID, then looks up
        // that level.
        QualifyingSmallLevel newLv = GameDataController.dicSmallLevel[GameDataController.dicQualifyingRewardData[formerLv.ID].targetLvID];

        objWangzheMedal.SetActive(false);
        if (formerLv.fatherLevel.bigLevel == Qualifying_BigLevel.Wangzhe)
        {
            data.wangzheMedalTime++;
            objWangzheMedal.SetActive(true);
        }
        // Saving the season here makes CheckSeasonReward return false afterwards, so settlement
        // does not repeat.
        data.curSeason = qc.targetSeason;
        PlayerPrfsTools.Instance.SaveUserData(data);

        // Setting the integral to the new level's floor and recomputing lets
        // UpdateLocalQualifyingMsg reset curLv and save it. formerLv was captured earlier, so the
        // old level can still be displayed.
        qc.curIntegral = newLv.selfLevelPoint;
        qc.m_QualifyingSettlementController.UpdateLocalQualifyingMsg();
        qc.CheckShowWangzheMedal();

        SetLv(formerLv, iconFormerBigLv, iconFormerSmallLv, txFormerLv);
        SetLv(newLv, iconNewBigLv, iconNewSmallLv, txNewLv);
        gameObject.SetActive(true);
    }

    void SetLv(QualifyingSmallLevel lv, Image iconBig, Image iconSmall, Text tx)
    {
        iconBig.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[lv.fatherLevel.iconName];
        iconSmall.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[lv.iconName];
        tx.text = lv.Name;
    }

    /// <summary>
    /// 关闭后按新段位进入选择战区
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        GameDataController._instance.m_QualifyingController.ShowSelectTab();
    }
}
