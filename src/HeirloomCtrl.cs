/*
 * Builds the heirloom list from GameDataController.m_curHeirloomTreasureData, one HeirloomShowItem
 * per entry, and keeps the chosen entry in curTreasure. The chosen entry's details go to the
 * introduction panel. OnEnable does this setup only on the first enable. The icon dictionary is
 * filled once from listIcon and read by the show items by sprite name. GetValue converts a
 * property's double value to the type a caller asks for, and SetTip shows objTip while any entry
 * is chosen.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Assertions;
using System.Collections.Generic;
using UnityEngine;

public class HeirloomCtrl : MonoBehaviour
{
    private bool tag_init;
    public GameObject objTip;
    public Transform tfContent;
    public GameObject objAddTreasure;
    public GameObject objTreasurePre;
    public HeirloomTreasureIntroduction m_HeirloomTreasureIntroduction;
    public Sprite spCopper;
    public Sprite spSilver;
    public Sprite spGold;

    [HideInInspector]
    public HeirloomTreasureData curTreasure;

    #region DicIcon
    /// <summary>
    /// Guards SetDicIcon, which each show item also calls, so the names are added only once; a
    /// second Add of the same key would throw.
    /// </summary>
    private bool tag_initDicIcon;
    public List<Sprite> listIcon = new List<Sprite>();
    public Dictionary<string, Sprite> dicIcon = new Dictionary<string, Sprite>();
    #endregion

    private void OnEnable()
    {
        if (!tag_init)
        {
            tag_init = true;
            this.SetDicIcon();

            curTreasure = null;

            InitUI();
            SetTip();
        }

    }

    #region InitVariable

    public void SetDicIcon()
    {
        if (tag_initDicIcon)
        {
            return;
        }
        tag_initDicIcon = true;
        foreach (Sprite item in listIcon)
        {
            // Sprites are keyed by name, so two sprites with the same name make Add throw.
            dicIcon.Add(item.name, item);
        }
    }

    #endregion

    #region InitUI
    public void InitUI()
    {
        m_HeirloomTreasureIntroduction.HideUI();
        objAddTreasure.SetActive(false);
        // The add button is taken out of tfContent before the clearing loop so it is not destroyed
        // with the old items.
        objAddTreasure.transform.parent = this.gameObject.transform;
        foreach (Transform item in tfContent)
        {
            Destroy(item.gameObject);
        }
        // Walks the data backwards, so the last entry is created first. When several entries are
        // flagged, the lowest index is handled last and ends as curTreasure.
        for (int i = GameDataController.m_curHeirloomTreasureData.Count - 1; i >= 0 ; i--)
        {
            HeirloomTreasureData newData = GameDataController.m_curHeirloomTreasureData[i];
            GameObject newObj = Instantiate(objTreasurePre, tfContent, false);
            HeirloomShowItem newHeirloomShowItem = newObj.GetComponent<HeirloomShowItem>();
            newHeirloomShowItem.Init(newData);
            if (newData.tag_chose)
            {
                this.curTreasure = newData;
                this.m_HeirloomTreasureIntroduction.ShowMsg(newData, true);
            }
            newHeirloomShowItem.RefreshChose();

        }
        // Reparenting after the loop places the add button after all items.
        objAddTreasure.transform.parent = this.tfContent;
        objAddTreasure.SetActive(true);
    }
    #endregion

    #region Common
    public T GetValue<T>(HeirloomCurProperty p_property, StructType p_StructType)
    {
        // StructType.None and unhandled types return default(T), for example 0 for an int.
        T value = default(T);
        switch (p_StructType)
        {
            case StructType.None:
                break;
            case StructType.Long:
                // The converted value is boxed and unboxed as T, so T must match exactly:
                // GetValue<int> with StructType.Long throws InvalidCastException, and
                // StructType.Double needs T to be double.
                value = (T)(object)System.Convert.ToInt64(p_property.value);
                break;
            case StructType.Int:
                // Convert.ToInt32 rounds to the nearest integer, with ties going to even: 2.5
                // becomes 2 and 3.5 becomes 4; a value out of the int range throws
                // OverflowException.
                value = (T)(object)System.Convert.ToInt32(p_property.value);
                break;
            case StructType.Float:
                value = (T)(object)System.Convert.ToSingle(p_property.value);
                break;
            case StructType.Double:
                value = (T)(object)p_property.value;
                break;
            default:
                break;
        }
        return value;
    }
    public void SetTip()
    {
        bool anyChosen = false;
        for (int i = GameDataController.m_curHeirloomTreasureData.Count - 1; i >= 0; i--)
        {
            if (GameDataController.m_curHeirloomTreasureData[i].tag_chose)
            {
                anyChosen = true;
                break;
            }
        }
        this.objTip.SetActive(anyChosen);
    }

    #endregion
}
