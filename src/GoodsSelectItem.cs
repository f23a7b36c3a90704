/*
 * One entry in the goods selection panel, holding its ID, flags and UI references; RefreshUI
 * redraws it from tag_unlock and tag_sell.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsSelectItem {

    public int ID;
    public string name;    

    public GameObject objItem;
    public Sprite spIcon;
    public Image imgIcon;
    public Text txName;
    public Button btn;
    public string iconName;
    public Material mt_Gray;
    public Sprite spQuestionMark;

    public bool tag_sell = true;
    public bool tag_default = true;
    public bool tag_unlock = true;
    public string txIntroduce = string.Empty;

    /// <summary>
    /// Uses the same styling as GoodsSelect.Init, and also restores the name text that a locked
    /// state had replaced.
    /// </summary>
    public void RefreshUI() {

        if (!tag_unlock) {
            imgIcon.sprite = spQuestionMark;
            txName.text = LanguageController.GetText("tx_ui_lock");
        }
        else {
            txName.text = name;
            imgIcon.sprite = spIcon;
            if (tag_sell) {
                imgIcon.material = null;
                txName.color = new Color32(238, 85, 23, 255);
            }
            else {
                imgIcon.material = mt_Gray;
                txName.color = new Color32(99, 99, 99, 255);
            }
        }
    }
}
