/*
 * Shows a player's qualifying rank changing after a settlement. SetMsg first draws the former
 * level's icons and name and writes the signed point change. If the level is unchanged, it goes
 * straight to the new level. Otherwise it plays one of three animations, and an animation event
 * calls UpdateNewLvIcon partway through to swap in the new level. tag_aniOver is false while one
 * of those animations is running.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全网血脉结算时的段位变化展示
/// </summary>
public class QualifyingSettlementLevelMsg : MonoBehaviour
{
    public Animator ani;
    public Image iconBigLv;
    public Image iconSmallLv;
    public Text txLv;
    public Text txChangePoint;
    [HideInInspector]
    public bool tag_aniOver = true;//段位动画是否播放完毕(QualifyingAniOver.PlayAniOver)
    /// <summary>
    /// Held for the animation event. SetMsg assigns it before any animation starts, so
    /// UpdateNewLvIcon always draws the level passed to the latest SetMsg.
    /// </summary>
    private QualifyingSmallLevel newLv;

    /// <summary>
    /// 显示结算前的段位，播放段位变化动画，动画中途调用UpdateNewLvIcon换成新段位
    /// </summary>
    public void SetMsg(QualifyingSmallLevel formerLv, QualifyingSmallLevel newLv, int changePoint)
    {
        this.newLv = newLv;
        SetLvIcon(formerLv);
        // Zero counts as a gain and shows "+0". Positive values get an explicit plus, e.g. 20
        // becomes "+20", while -15 keeps the minus from ToString.
        if (changePoint >= 0)
        {
            txChangePoint.text = "+" + changePoint;
        }
        else
        {
            txChangePoint.text = changePoint.ToString();
        }
        gameObject.SetActive(true);
        // Compares references, so only the very same level object skips the animation. The new
        // icon is drawn at once and tag_aniOver stays true.
        if (formerLv == newLv)
        {
            tag_aniOver = true;
            UpdateNewLvIcon();
            return;
        }
        tag_aniOver = false;
        // A big-level promotion needs both a different father level and a higher selfLevelPoint. A
        // drop across father levels, or any move that does not raise selfLevelPoint, falls through
        // to the LvDown branch.
        if (formerLv.fatherLevel != newLv.fatherLevel && newLv.selfLevelPoint > formerLv.selfLevelPoint)
        {
            GameSoundController._instance.PlayQualifyingBigLvUp(true);
            ani.Play("QualifyingSettlement_BigLvUp");
        }
        else if (newLv.selfLevelPoint > formerLv.selfLevelPoint)
        {
            GameSoundController._instance.PlayQualifyingSmallLvUp(true);
            ani.Play("QualifyingSettlement_SmallLvUp");
        }
        else
        {
            GameSoundController._instance.PlayQualifyingLvDown(true);
            ani.Play("QualifyingSettlement_LvDown");
        }
    }

    /// <summary>
    /// 换成新段位图标(动画事件)
    /// </summary>
    public void UpdateNewLvIcon()
    {
        SetLvIcon(newLv);
    }

    void SetLvIcon(QualifyingSmallLevel lv)
    {
        // Both icons are looked up by name in the same qualifying icon dictionary. A name that is
        // not a key throws, leaving the texts from the earlier call.
        iconBigLv.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[lv.fatherLevel.iconName];
        iconSmallLv.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[lv.iconName];
        txLv.text = lv.Name;
    }
}
