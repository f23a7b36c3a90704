/*
 * Shows the current heirloom treasure each time the page is enabled: a no-treasure message when
 * there is none, otherwise its icon, name and introduction. The icon dictionary is filled before
 * the lookup, which uses the highest-level icon only when all six properties are gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnapsackShowHeirloom : MonoBehaviour
{
    public HeirloomTreasureIntroduction m_HeirloomTreasureIntroduction;
    HeirloomTreasureData curData;

    public Image imgIcon;
    public Text txName;

    public GameObject objNoTreasureWord;
    public GameObject objIconBg;
    public GameObject objIntroduction;


    private void OnEnable()
    {
        SetMsg();
    }

    void SetMsg()
    {
        if (GameDataController._instance.m_HeirloomCtrl.curTreasure == null)
        {
            objNoTreasureWord.SetActive(true);
            objIconBg.SetActive(false);
            objIntroduction.SetActive(false);
        }
        else
        {
            objNoTreasureWord.SetActive(false);
            objIconBg.SetActive(true);
            objIntroduction.SetActive(true);

            // Filled first because SetIcon indexes dicIcon, and a missing key would throw.
            GameDataController._instance.m_HeirloomCtrl.SetDicIcon();
            curData = GameDataController._instance.m_HeirloomCtrl.curTreasure;
            SetIcon();
            txName.text = curData.name;
            m_HeirloomTreasureIntroduction.ShowMsg(curData, false);
        }
    }
    void SetIcon()
    {
        // Opaque white tint, so the sprite is drawn unaltered.
        imgIcon.color = new Color(1, 1, 1, 1);
        // For example, 6 properties with 5 gold use the normal icon, and fewer than 6 properties
        // always do.
        if (curData.listProperty.Count == 6)
        {
            int goldCount = curData.GetGoldCount();
            if (goldCount == 6)
            {
                imgIcon.sprite = GameDataController._instance.m_HeirloomCtrl.dicIcon[curData.iconName_HighestLv];
            }
            else
            {
                imgIcon.sprite = GameDataController._instance.m_HeirloomCtrl.dicIcon[curData.iconName];
            }
        }
        else
        {
            imgIcon.sprite = GameDataController._instance.m_HeirloomCtrl.dicIcon[curData.iconName];
        }
    }
}
