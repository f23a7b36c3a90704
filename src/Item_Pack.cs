/*
 * Holds one warehouse stack: the item data, the quantity and the total amount paid, with the
 * average unit cost derived from them. After SetData or any later change to count or totalMoney,
 * UpdatePerPrice must run to keep perPrice in step. Clicking the stack hides its red dot and opens
 * the sell panel loaded with this stack.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 仓库中的一种物品：数量与成本，点击打开出售界面
/// </summary>
public class Item_Pack : MonoBehaviour
{
    public Image itemNameImage_UI;
    public Text count_UI;
    public GameObject objRedPoint;
    public Button btn;

    [HideInInspector]
    public long count;
    //成本总价
    [HideInInspector]
    public long totalMoney;
    //出售加成标记，买入后清除，每年估值时重新设置
    [HideInInspector]
    public bool tag_canMul = false;

    private long perPrice;
    private ItemData m_Data;
    private SealController m_SealController;

    public void SetData(ItemData t_Data, long t_count, long t_totalMoney)
    {
        m_Data = t_Data;
        count = t_count;
        totalMoney = t_totalMoney;
        UpdatePerPrice();
    }

    public ItemData GetData()
    {
        return m_Data;
    }

    //平均成本单价
    public long GetPerPrice()
    {
        return perPrice;
    }

    public void UpdatePerPrice()
    {
        if (count > 0)
        {
            // Integer division truncates: 1000 paid for 3 gives 333; a zero count gives 0 instead
            // of dividing by zero.
            perPrice = totalMoney / count;
        }
        else
        {
            perPrice = 0;
        }
    }

    public void ShowRedPoint(bool isShow)
    {
        objRedPoint.SetActive(isShow);
    }

    public void SetSealController(SealController t_SealController)
    {
        // The listener is added only on the first assignment, so repeated UpdatePack calls don't
        // stack click handlers.
        if (m_SealController == null)
        {
            btn.onClick.AddListener(OnClickItem);
        }
        m_SealController = t_SealController;
    }

    public void UpdateUI()
    {
        count_UI.text = count.ToString("N0");
    }

    private void OnClickItem()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        ShowRedPoint(false);
        m_SealController.SetData(this);
        m_SealController.gameObject.SetActive(true);
    }
}
