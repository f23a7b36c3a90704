/*
 * Tracks which named sound is current instead of playing audio. Each public method passes a fixed
 * name to PlaySound, which records it only while ifplaySound is on. StopSound clears the record
 * only if that same name is current. The qualifying methods take a flag and go through PlayOrStop
 * to either play or stop. Awake sets the static _instance, so other classes reach this object
 * through that field once it has awoken, and the last instance to wake is the one kept.
 */
using UnityEngine;

/// <summary>
/// 音效管理（没有音频资源，只在允许播放时记录最后播放的音效）
/// </summary>
public class GameSoundController : MonoBehaviour
{
    public static GameSoundController _instance;

    /// <summary>
    /// Turning this off stops new names from being recorded but leaves curSoundName as it was.
    /// </summary>
    public bool ifplaySound = true;//是否播放音效
    public string curSoundName = string.Empty;//最后播放的音效

    void Awake()
    {
        _instance = this;
    }

    private void PlaySound(string soundName)
    {
        if (!ifplaySound)
        {
            return;
        }
        // Each play overwrites the previous name, so only one sound is tracked at a time.
        curSoundName = soundName;
    }

    private void StopSound(string soundName)
    {
        // A stop for a sound that has since been replaced does nothing: stopping the reunion bgm
        // after a button click leaves the button's name in place.
        if (curSoundName == soundName)
        {
            curSoundName = string.Empty;
        }
    }

    #region 按钮
    public void PlayOnClickButtonSound()
    {
        PlaySound("OnClickButton");
    }

    public void PlayOnClickButtonCloseSound()
    {
        PlaySound("OnClickButtonClose");
    }

    public void PlayOnClickButtonFailedSound()
    {
        PlaySound("OnClickButtonFailed");
    }
    #endregion

    #region 局内
    public void PlayTextShowSound()
    {
        PlaySound("TextShow");
    }

    public void PlayEventGoodSound()
    {
        PlaySound("EventGood");
    }

    public void PlayEventBadSound()
    {
        PlaySound("EventBad");
    }

    public void PlayAchievemtnShowSound()
    {
        PlaySound("AchievemtnShow");
    }

    public void PlayAddMoneySound()
    {
        PlaySound("AddMoney");
    }

    public void PlayCostMoneySound()
    {
        PlaySound("CostMoney");
    }

    public void PlayBBCCoalMineCloseSound()
    {
        PlaySound("BBCCoalMineClose");
    }

    public void PlayBBCUpSuccessSound()
    {
        PlaySound("BBCUpSuccess");
    }

    public void PlayChildBornSound()
    {
        PlaySound("ChildBorn");
    }

    public void PlayTalentUp()
    {
        PlaySound("TalentUp");
    }

    public void PlayClassmateReunionBgm()
    {
        PlaySound("ClassmateReunionBgm");
    }

    /// <summary>
    /// Clears the record only if the reunion bgm is still the last name recorded.
    /// </summary>
    public void StopClassmateReunionBgm()
    {
        StopSound("ClassmateReunionBgm");
    }

    public void PlayClassmateReunionGetFirst()
    {
        PlaySound("ClassmateReunionGetFirst");
    }
    #endregion

    #region 挂机
    public void PlayOnHookConfirmManager()
    {
        PlaySound("OnHookConfirmManager");
    }

    public void PlayOnHookEnterCountry()
    {
        PlaySound("OnHookEnterCountry");
    }

    public void PlayOnHookGetItemIncome()
    {
        PlaySound("OnHookGetItemIncome");
    }

    public void PlayOnHookItemUpgrade()
    {
        PlaySound("OnHookItemUpgrade");
    }

    public void PlayOnHookUnlockItem()
    {
        PlaySound("OnHookUnlockItem");
    }
    #endregion

    #region 血脉（true播放，false停止）
    public void PlayQualifyingBigLvUp(bool isPlay)
    {
        PlayOrStop("QualifyingBigLvUp", isPlay);
    }

    public void PlayQualifyingSmallLvUp(bool isPlay)
    {
        PlayOrStop("QualifyingSmallLvUp", isPlay);
    }

    public void PlayQualifyingLvDown(bool isPlay)
    {
        PlayOrStop("QualifyingLvDown", isPlay);
    }

    public void PlayQualifyingLvLoading(bool isPlay)
    {
        PlayOrStop("QualifyingLvLoading", isPlay);
    }

    public void PlayQualifyingLvSlider(bool isPlay)
    {
        PlayOrStop("QualifyingLvSlider", isPlay);
    }

    private void PlayOrStop(string soundName, bool isPlay)
    {
        if (isPlay)
        {
            PlaySound(soundName);
        }
        else
        {
            StopSound(soundName);
        }
    }
    #endregion
}
