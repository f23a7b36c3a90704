/*
 * Parameterless public callbacks that reach the qualifying controllers through
 * GameDataController._instance. PlayAniOver sets the settlement level message's tag_aniOver and
 * stops the three level-change sounds. SetLvIcon refreshes that message's new level icon, and
 * HideGameMsg deactivates the message panel.
 */
using UnityEngine;

public class QualifyingAniOver : MonoBehaviour
{
    public void PlayAniOver()
    {
        GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.m_QualifyingSettlementLevelMsg.tag_aniOver = true;
        GameSoundController._instance.PlayQualifyingBigLvUp(false);
        GameSoundController._instance.PlayQualifyingSmallLvUp(false);
        GameSoundController._instance.PlayQualifyingLvDown(false);
    }

    public void SetLvIcon()
    {
        GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.m_QualifyingSettlementLevelMsg.UpdateNewLvIcon();
    }

    public void HideGameMsg()
    {
        GameDataController._instance.m_QualifyingController.m_QualifyingMsgController.gameObject.SetActive(false);
    }
}
