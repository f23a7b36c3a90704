/*
 * Each instance is one row of the manager picker and stands for one manager type, chosen by its
 * index. Init gets the type and addition from the owning OnHookManagerSelect and shows the
 * localized name and addition. GetSurplus recomputes how many managers of that type are still free
 * from the saved play data, and locks the row at zero. Select swaps the manager in the picker's
 * current slot: it decrements the old type's count, increments the new one, saves, and then
 * refreshes both rows and the owning OnHookItem. All rows share the counts in
 * m_OnHookManagerState, so each change must be followed by GetSurplus on every row it affects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 经理人Item
/// </summary>
public class OnHookManagerItem : MonoBehaviour
{
    [HideInInspector]
    public OnHookManagerSelect m_OnHookManagerSelect;
    [HideInInspector]
    public int num;

    public Image bg;
    /// <summary>
    /// 图标
    /// </summary>
    public Image icon;
    /// <summary>
    /// 名字
    /// </summary>
    public Text txName;
    /// <summary>
    /// 加成
    /// </summary>
    public Text txAddition;
    /// <summary>
    /// 剩余
    /// </summary>
    public Text txSurplus;
    /// <summary>
    /// 上锁
    /// </summary>
    public GameObject objLock;

    [HideInInspector]
    public double addition;
    [HideInInspector]
    public int surplus;
    [HideInInspector]
    public OnHookManager_Type type;
    
    private Color red;
    private Color yellow;

    /// <summary>
    /// Hex colours without the leading '#'. GetName adds the '#' when it builds the rich-text tag.
    /// </summary>
    string strColor_O = "9BB1A1FF";
    string strColor_M = "796554FF";
    string strColor_Multi = "425B65FF";
    string strColor_B = "EE6D3AFF";

    private string strRed = "#FD8686";
    private string strYellow = "#E9FFAC";
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        ColorUtility.TryParseHtmlString(strRed, out red);
        ColorUtility.TryParseHtmlString(strYellow, out yellow);



        // The type must be known first, because the name, addition and surplus below are all
        // chosen by it.
        type = m_OnHookManagerSelect.GetManagerType(num);
        txName.text = GetName(type);
        addition = m_OnHookManagerSelect.GetManagerAddition(type);
        string tx_addition = string.Format(LanguageController.GetText("tx_code_OnHookManagerAdditon"),addition);
        txAddition.text = tx_addition;
        GetSurplus();
    }

    /// <summary>
    /// 获得剩余
    /// </summary>
    public void GetSurplus()
    {
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        switch (type)
        {
            case OnHookManager_Type.None:
                break;
            case OnHookManager_Type.Ordinary:
                // Ordinary managers are what is left of allRound after the three higher tiers and
                // the ones already placed. For example, allRound 10, millionaireTime 3,
                // multimillionaireTime 2, oneHundredMillion 1 and 2 placed gives 10-3-2-1-2 = 2.
                surplus = ls.allRound - ls.millionaireTime- ls.multimillionaireTime - ls.oneHundredMillion - ls.m_OnHookManagerState.Ordinary;
                break;
            case OnHookManager_Type.Millionaire:
                // Each higher tier subtracts both its placed count from m_OnHookManagerState and
                // its matching cost field.
                surplus =  ls.millionaireTime - ls.m_OnHookManagerState.Millionaire - ls.costMillionaire;
                break;
            case OnHookManager_Type.Multimillionaire:
                surplus = ls.multimillionaireTime - ls.m_OnHookManagerState.Multimillionaire - ls.costMultiMillionaire;
                break;
            case OnHookManager_Type.Billionaire:
                surplus = ls.oneHundredMillion - ls.m_OnHookManagerState.Billionaire  - ls.costBillionaire;
                break;
            default:
                break;
        }
        string tx_surplus = string.Format(LanguageController.GetText("tx_code_OnHookManagerSurplus"), surplus);
        txSurplus.text = tx_surplus;

        // Only exactly zero shows the lock, and Select uses the same zero test to refuse a pick.
        if (surplus == 0)
        {
            objLock.SetActive(true);
        }
        else
        {
            objLock.SetActive(false);
        }
    }
    /// <summary>
    /// 选择
    /// </summary>
    public void Select()
    {
        GameSoundController._instance.PlayOnHookConfirmManager();

        OnHookItem curItem = m_OnHookManagerSelect.curItem;
        int manangerNum = m_OnHookManagerSelect.managerNum;
        // The slot being edited is the one ShowTable recorded, so ShowTable must run before any
        // row's Select.
        OnHookItemManager curManager = curItem.listManager[manangerNum];

        

        // A different type with none free cannot be placed, so nothing changes.
        if (curManager.type != type && surplus == 0)
        {
            return;
        }


        // Picking the type already in the slot changes nothing. With some free it just closes the
        // picker; with none it leaves the picker open.
        if (curManager.type == type && surplus != 0)
        {
            m_OnHookManagerSelect.gameObject.SetActive(false);
            return;
            
        }
        else if (curManager.type == type && surplus == 0)
        {
            return;
        }

        //删除
        SubManager(curManager.type);

        // SubManager has just decremented the old type, so that type's row must recompute its
        // surplus now. None has no row in dicManagerItem and is skipped.
        if(curManager.type != OnHookManager_Type.None)
          m_OnHookManagerSelect.dicManagerItem[curManager.type].GetSurplus();

        //替换
        curManager.type = type;
        curManager.additiong = addition;


        //加上
        AddManager(curManager.type);
        // AddManager has just counted the new type. The slot is flagged as having a manager before
        // the checkpoint data is written.
        curItem.saveData.tag_hasManager = true;

        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);

        // This is recomputed after AddManager, so this row's surplus drops by one, for example
        // from 2 to 1.
        GetSurplus();

        curItem.UpdateManagerIcon();

        // The item's family addition and countdown multiplier depend on the new manager's
        // addition, so they are recomputed before the income text.
        curItem.CalFamilyAddition();
        curItem.ShowFamilyAddition();
        curItem.SetCountDownMul();

        curItem.UpdateIncomeText();

        m_OnHookManagerSelect.gameObject.SetActive(false);


        // During the guide, a successful pick advances the guide one step and re-enables the
        // picker's close button.
        if(GameDataController._instance.m_OnHookController.tag_showGuid && !GameDataController._instance.m_OnHookController.tag_testIgnoreGuid)
        {
            GameDataController._instance.m_OnHookController.m_OnHookGuid.IncreaseStep();
            m_OnHookManagerSelect.btnClose.interactable = true;
        }
    }

    /// <summary>
    /// 增加经理
    /// </summary>
    /// <param name="mType"></param>
    public void AddManager(OnHookManager_Type mType)
    {
        // Increments the placed count for the given type and saves the play data. None and
        // unlisted types change nothing but still save.
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        switch (mType)
        {
            case OnHookManager_Type.None:
                break;
            case OnHookManager_Type.Ordinary:
                ls.m_OnHookManagerState.Ordinary++;
                break;
            case OnHookManager_Type.Millionaire:
                ls.m_OnHookManagerState.Millionaire++;
                break;
            case OnHookManager_Type.Multimillionaire:
                ls.m_OnHookManagerState.Multimillionaire++;
                break;
            case OnHookManager_Type.Billionaire:
                ls.m_OnHookManagerState.Billionaire++;
                break;
            default:
                break;
        }

        PlayerPrfsTools.Instance.SaveUserData(ls);
    }
    /// <summary>
    /// 减少经理
    /// </summary>
    /// <param name="mType"></param>
    public void SubManager(OnHookManager_Type mType)
    {
        // Mirror of AddManager: decrements the placed count, which raises that type's surplus by
        // one on the next GetSurplus.
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        switch (mType)
        {
            case OnHookManager_Type.None:
                break;
            case OnHookManager_Type.Ordinary:
                ls.m_OnHookManagerState.Ordinary--;
                break;
            case OnHookManager_Type.Millionaire:
                ls.m_OnHookManagerState.Millionaire--;
                break;
            case OnHookManager_Type.Multimillionaire:
                ls.m_OnHookManagerState.Multimillionaire--;
                break;
            case OnHookManager_Type.Billionaire:
                ls.m_OnHookManagerState.Billionaire--;
                break;
            default:
                break;
        }
        PlayerPrfsTools.Instance.SaveUserData(ls);
    }

    /// <summary>
    /// Wraps the localized name in a Unity rich-text color tag built from GetTxColor. None gives an
    /// empty string, so the row shows no name.
    /// </summary>
    private string GetName(OnHookManager_Type pType)
    {
        string str = string.Empty;
        switch (pType)
        {
            case OnHookManager_Type.None:
                break;
            case OnHookManager_Type.Ordinary:
                str = "<color=#"+ GetTxColor(pType) +">" + LanguageController.GetText("tx_code_OnHookManagerNameOri")+"</color>";
                break;
            case OnHookManager_Type.Millionaire:
                str = "<color=#" + GetTxColor(pType) + ">" + LanguageController.GetText("tx_code_OnHookManagerNameM") + "</color>";
                break;
            case OnHookManager_Type.Multimillionaire:
                str = "<color=#" + GetTxColor(pType) + ">" + LanguageController.GetText("tx_code_OnHookManagerNameMulti") + "</color>";
                break;
            case OnHookManager_Type.Billionaire:
                str = "<color=#" + GetTxColor(pType) + ">" + LanguageController.GetText("tx_code_OnHookManagerNameB") + "</color>";
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// Maps each type to its hex colour field. None and unlisted types give an empty string.
    /// </summary>
    private string GetTxColor(OnHookManager_Type pType)
    {
        string str = string.Empty;
        switch (pType)
        {
            case OnHookManager_Type.None:
                break;
            case OnHookManager_Type.Ordinary:
                str = strColor_O;
                break;
            case OnHookManager_Type.Millionaire:
                str = strColor_M;
                break;
            case OnHookManager_Type.Multimillionaire:
                str = strColor_Multi;
                break;
            case OnHookManager_Type.Billionaire:
                str = strColor_B;
                break;
            default:
                break;
        }
        return str;
    }
}
