/*
 * Holds one node of the family influence tree: its config values, UI references and links to the
 * previous and next leaf. Special effects are attached by SetSpecialEvent and fired by
 * ActSpecialEvent. UpdateIcon refreshes this node and every node after it along nextLeaf.
 */
using UnityEngine;
using UnityEngine.UI;

public class FamilyInfluenceItem {

    public string property = string.Empty;
    public string logic = string.Empty;
    public string name = string.Empty;
    public string iconName = string.Empty;
    public int ID;
    public int markID;
    public int cost;
    public int treeID = -1;
    public int curLevel = 0;

    public Image img_bg;
    public Sprite spDefaultBg;
    public Sprite spActivetBg;

    public GameObject obj_pre;
    public Material mt_Gray;
    public bool tag_lastOne;
    public bool tag_isFere;
    public int fereID;

    public GameObject objItem;
    public Image icon;
    public Text txName;
    public Button btn;

    public FamilyInfluenceItem formerLeaf;
    public FamilyInfluenceItem nextLeaf;

    public FamilyInfluenceSpecialEvent m_FamilyInfluenceSpecialEvent;
    public delegate void delSpecial(FamilyInfluenceItem item);
    public delSpecial delSpecialEvent;

    /// <summary>
    /// Needs m_FamilyInfluenceSpecialEvent assigned; each call adds another handler, so calling it
    /// twice makes the effect run twice.
    /// </summary>
    public void SetSpecialEvent() {
        m_FamilyInfluenceSpecialEvent.GetSpecialEvent(this);
    }

    public void ActSpecialEvent() {
        if(delSpecialEvent != null) {
            delSpecialEvent(this);
        }
    }

    public void UpdateIcon() {
        // A node with no level is drawn with the gray material; any level above zero restores
        // normal color.
        if(curLevel > 0) {
            icon.material = null;
        }
        else {
            icon.material = mt_Gray;
        }

        // The background shows whether the following leaf has a level, so the last leaf in a chain
        // keeps its background; the recursion walks to the end of the chain.
        if(nextLeaf != null) {
            
            if(nextLeaf.curLevel > 0) {
                img_bg.sprite = spActivetBg;
            }
            else {
                img_bg.sprite = spDefaultBg;
            }

            nextLeaf.UpdateIcon();
        }
    }

    public void ResetLevel() {
        curLevel = 0;
    }
}
