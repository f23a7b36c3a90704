/*
 * Fills and shows the treasure detail panel from a treasure record, builds the property text from
 * per-type format strings, and shows the operate buttons only when asked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 传家宝介绍面板：技能、属性与介绍
/// </summary>
public class HeirloomTreasureIntroduction : MonoBehaviour
{
    public Text txName;
    public Text txSkillName;
    public Text txSkillMsg;
    public Text txProperty;
    public Text txIntroduction;
    //传家宝界面里才显示的操作部分（背包里只看）
    public GameObject objOperate;

    public void HideUI()
    {
        gameObject.SetActive(false);
    }

    public void ShowMsg(HeirloomTreasureData data, bool tag_showOperate)
    {
        gameObject.SetActive(true);
        txName.text = data.name;
        txSkillName.text = data.skillName;
        txSkillMsg.text = data.skillMsg;
        txIntroduction.text = data.introduction;

        //属性：前缀{0}后缀，逐条换行
        string strProperty = string.Empty;
        foreach (HeirloomCurProperty property in data.listProperty)
        {
            // No separator is added between entries, so any line break must come from the format
            // string; a property type missing from the dictionary throws KeyNotFoundException.
            strProperty += string.Format(GameDataController.dicHeirloomPropertyPrefixAndsuffix[property.type], property.value);
        }
        txProperty.text = strProperty;

        objOperate.SetActive(tag_showOperate);
    }
}
