/*
 * Builds name-keyed sprite lookups from inspector-filled lists, so icons can be fetched by sprite
 * name. SetAllDicIcon fills every dictionary in a fixed order and adds seven fixed share keys
 * mapped to paths under Share/. Each dictionary is filled with Add, which throws on a repeated
 * key. A second call to SetAllDicIcon, or two sprites with the same name in one list, therefore
 * throws and stops the remaining fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class IconGatherController : MonoBehaviour
{
    //所有ICON的集合
    public List<Sprite> listIcon_Qualifying = new List<Sprite>();
    /// <summary>
    /// Filled from listIcon_Qualifying by SetDicIcon_Challenge, keyed by sprite name.
    /// </summary>
    public Dictionary<string, Sprite> dicIcon_Qualifying = new Dictionary<string, Sprite>();
    /// <summary>
    /// Maps each qualifying share key to a path string under Share/.
    /// </summary>
    public Dictionary<string, string> dicShare_Qualifying = new Dictionary<string, string>();

    public List<Sprite> listIcon_QualifyingWangzheMedal = new List<Sprite>();
    public Dictionary<string, Sprite> dicIcon_QualifyingWangzheMedal = new Dictionary<string, Sprite>();

    public List<Sprite> listIcon_OnHook = new List<Sprite>();
    public Dictionary<string, Sprite> dicIcon_OnHook = new Dictionary<string, Sprite>();

    public List<Sprite> listIcon_OnHookGuid = new List<Sprite>();
    public Dictionary<string, Sprite> dicIcon_OnHookGuid = new Dictionary<string, Sprite>();

    public List<Sprite> listIcon_ItemState = new List<Sprite>();
    public List<Sprite> listIcon_Payment = new List<Sprite>();

    public Dictionary<string, Sprite> dicIcon_ItemState = new Dictionary<string, Sprite>();
    public Dictionary<string, Sprite> dicIcon_Payment = new Dictionary<string, Sprite>();

    /// <summary>
    /// 设置字典 
    /// </summary>
    public void SetAllDicIcon()
    {
        //加载所有字典
        SetDicIcon_Payment();
        SetDicIcon_OnHookGuid();
        SetDicIcon_OnHook();
        SetDicIcon_QualifyingWangzheMedal();
        SetDicIcon_Challenge();
        SetDicShare_Challenge();

        // Item-state icons are filled last, so a throw in any earlier fill leaves this dictionary
        // empty.
        SetDicIcon_ItemState();
    }

    //---支付图标
    private void SetDicIcon_Payment()
    {
        for (int i = 0; i < listIcon_Payment.Count; i++)
        {
            // Null list slots are skipped, and each sprite is keyed by its asset name.
            if (listIcon_Payment[i] != null)
            {
                dicIcon_Payment.Add(listIcon_Payment[i].name, listIcon_Payment[i]);
            }
        }
    }

    private void SetDicIcon_OnHookGuid()
    {
        for (int i = 0; i < listIcon_OnHookGuid.Count; i++)
        {
            if (listIcon_OnHookGuid[i] != null)
            {
                dicIcon_OnHookGuid.Add(listIcon_OnHookGuid[i].name, listIcon_OnHookGuid[i]);
            }
        }
    }

    private void SetDicIcon_OnHook()
    {
        for (int i = 0; i < listIcon_OnHook.Count; i++)
        {
            if (listIcon_OnHook[i] != null)
            {
                dicIcon_OnHook.Add(listIcon_OnHook[i].name, listIcon_OnHook[i]);
            }
        }
    }

    private void SetDicIcon_QualifyingWangzheMedal()
    {
        for (int i = 0; i < listIcon_QualifyingWangzheMedal.Count; i++)
        {
            if (listIcon_QualifyingWangzheMedal[i] != null)
            {
                dicIcon_QualifyingWangzheMedal.Add(listIcon_QualifyingWangzheMedal[i].name, listIcon_QualifyingWangzheMedal[i]);
            }
        }
    }

    //---挑战词条调用图标
    private void SetDicIcon_Challenge()
    {
        for (int i = 0; i < listIcon_Qualifying.Count; i++)
        {
            if (listIcon_Qualifying[i] != null)
            {
                dicIcon_Qualifying.Add(listIcon_Qualifying[i].name, listIcon_Qualifying[i]);
            }
        }
    }

    private void SetDicShare_Challenge()
    {
        // Adds all seven entries with Add, so this also throws if it runs twice on the same
        // instance.
        dicShare_Qualifying.Add("qualifying_share_baiyin", "Share/qualifying_share_baiyin");
        dicShare_Qualifying.Add("qualifying_share_bojin", "Share/qualifying_share_bojin");
        dicShare_Qualifying.Add("qualifying_share_huangjin", "Share/qualifying_share_huangjin");
        dicShare_Qualifying.Add("qualifying_share_qingtong", "Share/qualifying_share_qingtong");
        dicShare_Qualifying.Add("qualifying_share_wangzhe", "Share/qualifying_share_wangzhe");
        dicShare_Qualifying.Add("qualifying_share_xingyao", "Share/qualifying_share_xingyao");
        dicShare_Qualifying.Add("qualifying_share_zuanshi", "Share/qualifying_share_zuanshi");
    }

    //---物品状态图标
    private void SetDicIcon_ItemState()
    {
        for (int i = 0; i < listIcon_ItemState.Count; i++)
        {
            if (listIcon_ItemState[i] != null)
            {
                dicIcon_ItemState.Add(listIcon_ItemState[i].name, listIcon_ItemState[i]);
            }
        }
    }
}
