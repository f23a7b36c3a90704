/*
 * One slot of the solo boost shop. Init binds a data entry, or hides the slot for null, and
 * computes the price and label. JudgeUpgrade, polled by the parent, colors the button by whether
 * the checkpoint income covers the price. Upgrade spends the income, multiplies the item's
 * soloAdditionMul and marks the data used, then saves. It then rebinds the slot to the next entry
 * that is neither used nor shown and moves the slot to the end of the list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OnHookSoloAdditionItem : MonoBehaviour
{
    public Image icon;
    public Text txAddition;
    public Image bgBtn;
    public Text txUpgrade;
    public Text txCost;
    public Sprite spAllowUpgrade;
    public Sprite spforbidUpgrade;


    /// <summary>
    /// Hook item that the bound data targets; Init sets it.
    /// </summary>
    [HideInInspector]
    private OnHookItem m_OnHookItem;
    [HideInInspector]
    public OnHookSoloAdditionItemData m_OnHookSoloAdditionItemData;
    [HideInInspector]
    public OnHookSoloAddition m_OnHookSoloAddition;

    /// <summary>
    /// Price computed in UpdateUI and compared with income by JudgeUpgrade and Upgrade.
    /// </summary>
    private double cost;
    private bool tag_allowUpgrade;

    //不许买的颜色
    public Color blue;

    public void Init(OnHookSoloAdditionItemData soloData)
    {
        this.m_OnHookSoloAdditionItemData = soloData;
        if (this.m_OnHookSoloAdditionItemData == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(true);
        this.m_OnHookItem = m_OnHookSoloAdditionItemData.m_OnHookItem;
        UpdateUI();
    }

    /// <summary>
    /// Example: data mul 2 with the defaults gives floor(10000 × 4²) = 160000.
    /// </summary>
    private void UpdateUI()
    {
        if (this.m_OnHookItem == null)
        {
            return;
        }
        //价格 = baseCost * costMul^mul
        double baseCost = this.m_OnHookSoloAddition.baseCost;
        double mul = this.m_OnHookSoloAdditionItemData.mul;
        double calCost = System.Math.Pow(m_OnHookSoloAddition.costMul, mul);
        cost = Math.Floor(baseCost * calCost);

        string txt = string.Format(LanguageController.GetText("tx_code_OnHookSoloItemWord"), m_OnHookItem.oriData.name, m_OnHookSoloAddition.addition);
        txAddition.text = txt;
        txCost.text = MoneyFormat.Default((cost));
        // The icon is looked up by the item's iconName in the shared hook icon dictionary.
        icon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHook[m_OnHookItem.oriData.iconName];
    }

    /// <summary>
    /// An unbound slot returns early. Upgrade checks tag_allowUpgrade first, so a slot that has
    /// never been judged cannot be bought.
    /// </summary>
    public void JudgeUpgrade()
    {
        if (this.m_OnHookSoloAdditionItemData == null)
        {
            return;
        }
        //判定是否买得起
        double income = this.m_OnHookItem.ownCheckPoint.saveData.income;
        bool tag_canBuy = this.cost <= income ? true : false;
        //允许购买
        if (tag_canBuy)
        {
            this.txUpgrade.color = Color.white;
            this.txCost.color = blue;
            this.tag_allowUpgrade = true;
            this.bgBtn.sprite = this.spAllowUpgrade;
        }
        //禁止购买
        else
        {
            this.txUpgrade.color = blue;
            this.txCost.color = Color.white;
            this.tag_allowUpgrade = false;
            this.bgBtn.sprite = this.spforbidUpgrade;
        }
    }

    /// <summary>
    /// The click sound plays even when the purchase is refused. Affordability is checked again
    /// because income may have changed since the last JudgeUpgrade.
    /// </summary>
    public void Upgrade()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        if (!this.tag_allowUpgrade)
        {
            return;
        }
        //判定是否买得起
        double income = this.m_OnHookItem.ownCheckPoint.saveData.income;
        bool tag_canBuy = this.cost <= income ? true : false;
        if (tag_canBuy)
        {
            //0-有足够的钱。买之前，先扣除
            this.m_OnHookItem.ownCheckPoint.saveData.income -= this.cost;
            //1-实现升级操作
            this.m_OnHookItem.saveData.soloAdditionMul *= this.m_OnHookSoloAddition.addition;
            // A used entry is skipped by later searches and saved with the list below.
            m_OnHookSoloAdditionItemData.tag_used = true;
            //2-全局的effect需要重新计算,但是这个计算是在收益计算中完成的，所以没有逻辑体现在这里
            //3-存数据（pref，cjon）
            LocalSelfJsonData jd = PlayerPrfsTools.PlayData;
            jd.m_OnHookSoloItemDataState.listData = this.m_OnHookSoloAddition.listSoloDatas;
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData(jd);
            m_OnHookItem.UpdateIncomeText();
            string str = string.Format(LanguageController.GetText("tx_code_OnHookHintEffect"), m_OnHookItem.oriData.name, m_OnHookSoloAddition.addition);
            GameDataController._instance.m_OnHookHint.SetContent(str, m_OnHookItem.oriData.iconName);
            GameDataController._instance.m_OnHookHint.ShowHint();
            //4-刷新统一显示下部分的数值
            GameDataController._instance.m_OnHookController.UpdateUI();
            //开始对下一个进行赋值
            OnHookSoloAdditionItemData newData = null;
            //1.迭代寻找，寻找未使用状态的元素（前提，是已经生成好的List<Data>）
            foreach (OnHookSoloAdditionItemData data in this.m_OnHookSoloAddition.listSoloDatas)
            {
                // Takes the first entry that is neither used nor shown in another slot; if none is
                // left, newData stays null and Init hides this slot.
                if (!data.tag_used && !data.tag_show)
                {
                    newData = data;
                    newData.tag_show = true;
                    break;
                }
            }
            //2.直接把自己放在最下层，通过兄弟节点渲染达成
            int siblingCount = this.transform.parent.childCount;
            this.transform.SetSiblingIndex(siblingCount - 1);
            //3.既然是升级，那必然属于在全部的List<Data>中
            //如果找到，重新赋值
            Init(newData);
            JudgeUpgrade();
        }
    }

    public void ResetData()
    {
        m_OnHookSoloAdditionItemData = null;
    }
}

//solo元素总数据定义，需要存档
[Serializable]
public class OnHookSoloAdditionItemData
{
    /// <summary>
    /// Index of the target item in the checkpoint's item list and of the slot, from 0 to 9.
    /// </summary>
    public int num;
    /// <summary>
    /// Runtime links are not serialized; RelateDatasAndItems sets them again after loading.
    /// </summary>
    [NonSerialized]
    public OnHookItem m_OnHookItem;
    [NonSerialized]
    public OnHookSoloAdditionItem m_OnHookSoloAdditionItem;
    /// <summary>
    /// Persisted flag that keeps a bought boost out of the display.
    /// </summary>
    public bool tag_used;
    /// <summary>
    /// Marks an entry already bound to a slot so Upgrade does not pick it twice.
    /// </summary>
    public bool tag_show;
    public double mul;//价格的指数，即Solo处于整个升级路线中的位置
}
