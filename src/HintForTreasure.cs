/*
 * Shows the currently carried treasure's icon, name and skill in a popup.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 传家宝技能触发的提示（当前携带的宝物）
/// </summary>
public class HintForTreasure : MonoBehaviour
{
    public Image imgIcon;
    public Text txName;
    public Text txSkillName;
    public Text txSkillMsg;

    public void SetMsg()
    {
        HeirloomTreasureData data = GameDataController._instance.m_HeirloomCtrl.curTreasure;
        // SetDicIcon runs before the lookup so that dicIcon is filled; this popup uses iconName,
        // not iconName_HighestLv.
        GameDataController._instance.m_HeirloomCtrl.SetDicIcon();
        imgIcon.sprite = GameDataController._instance.m_HeirloomCtrl.dicIcon[data.iconName];
        txName.text = data.name;
        txSkillName.text = data.skillName;
        txSkillMsg.text = data.skillMsg;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
        GameHintController._instance.ShowHintText();
    }
}
