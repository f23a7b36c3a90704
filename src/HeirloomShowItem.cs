/*
 * Shows one clickable entry of the heirloom list. Init links the item and its data both ways, sets
 * the icon and name, and wires the button. A click toggles this entry's choice, clears any other
 * chosen entry, refreshes the mask and the tip, and saves. The introduction is shown only when the
 * entry ends up chosen. Icons come from HeirloomCtrl.dicIcon by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using UnityEngine.Events;

[System.Serializable]
public class HeirloomShowItem : MonoBehaviour
{
    private HeirloomTreasureData m_data;
    public Image imgIconMask;
    public Image imgIcon;
    public Text txName;
    public Button btnShowMsg;

    public void Init(HeirloomTreasureData data)
    {
        data.m_HeirloomShowItem = this;
        this.m_data = data;
        RefreshIcon();
        txName.text = m_data.name;
        btnShowMsg.onClick.AddListener(() =>
        {
            GameSoundController._instance.PlayOnClickButtonSound();
            this.SetSelfChosed();
            // The panel is hidden on every click, so unchoosing an entry leaves it closed.
            GameDataController._instance.m_HeirloomCtrl.m_HeirloomTreasureIntroduction.HideUI();
            if (m_data.tag_chose)
            {
                GameDataController._instance.m_HeirloomCtrl.m_HeirloomTreasureIntroduction.ShowMsg(data, true);
            }
        });
    }
    public void RefreshIcon()
    {
        GameDataController._instance.m_HeirloomCtrl.SetDicIcon();
        // The highest-level icon is used only when all six properties are gold; five gold out of
        // six still uses iconName. A name missing from dicIcon throws KeyNotFoundException.
        if (m_data.listProperty.Count == 6)
        {
            int gold = this.m_data.GetGoldCount();
            if (gold == 6)
            {
                imgIcon.sprite = GameDataController._instance.m_HeirloomCtrl.dicIcon[m_data.iconName_HighestLv];
            }
            else
            {
                imgIcon.sprite = GameDataController._instance.m_HeirloomCtrl.dicIcon[m_data.iconName];
            }
        }
        else
        {
            imgIcon.sprite = GameDataController._instance.m_HeirloomCtrl.dicIcon[m_data.iconName];
        }
    }
    public void RefreshChose()
    {
        if (m_data.tag_chose)
        {
            // A transparent mask marks the chosen entry, and unchosen entries get an opaque white
            // mask.
            imgIconMask.color = new Color(1f, 1f, 1f, 0f);
        }
        else
        {
            imgIconMask.color = new Color(1f, 1f, 1f, 1f);
        }
    }
    private void SetSelfChosed()
    {
        // Only a different chosen entry is cleared; clicking the current one just flips its own
        // flag below, which unchooses it.
        if (GameDataController._instance.m_HeirloomCtrl.curTreasure != m_data && GameDataController._instance.m_HeirloomCtrl.curTreasure != null)
        {
            GameDataController._instance.m_HeirloomCtrl.curTreasure.tag_chose = false;
            GameDataController._instance.m_HeirloomCtrl.curTreasure.m_HeirloomShowItem.RefreshChose();
        }

        this.m_data.tag_chose = !this.m_data.tag_chose;
        if (this.m_data.tag_chose)
        {
            GameDataController._instance.m_HeirloomCtrl.curTreasure = this.m_data;
        }
        else
        {
            GameDataController._instance.m_HeirloomCtrl.curTreasure = null;
        }

        RefreshChose();
        GameDataController._instance.m_HeirloomCtrl.SetTip();
        // Runs after every toggle, once the flags and curTreasure are final.
        PlayerPrfsTools.Instance.WriteHeirloomTreasureData(null);

    }
}
