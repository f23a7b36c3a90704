/*
 * Holds one achievement's table data, such as name, condition text and sprite paths, together with
 * the UI references its icon and button use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就数据
/// </summary>
public class Achievement_Item
{
    public int ID;
    public string name;
    public string condition;//达成条件
    public bool blShowCondition;//是否显示条件
    public string strNormalSpritePath;
    public string strHighlightSpritePath;

    public Image imgIcon;
    public Sprite normalSprite;
    public Sprite HightlightSprite;
    public GameObject objBtn;
}
