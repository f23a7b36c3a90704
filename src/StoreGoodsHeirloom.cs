/*
 * Fills one heirloom shop slot with its icon, name and price. The shop that creates the slot
 * attaches the button's listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreGoodsHeirloom : MonoBehaviour
{
    /// <summary>
    /// 图标图片
    /// </summary>
    public Image imgIcon;
    public Text txName;
    public Text txCost;
    public Button btn;

    public void SetMsg(HeirloomTreasureData p_data)
    {
        // Runs before the dicIcon lookup for every slot. Indexing with an iconName that is not a
        // key throws.
        GameDataController._instance.m_HeirloomCtrl.SetDicIcon();
        imgIcon.sprite = GameDataController._instance.m_HeirloomCtrl.dicIcon[p_data.iconName];
        txName.text = p_data.name;
        // Concatenating with an empty string turns the numeric cost into display text.
        txCost.text = string.Empty + p_data.cost;
    }
}
