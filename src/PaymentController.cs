/*
 * Holds every registered IPayment and forwards game start, button building and spending resets to
 * each one in list order. SetButton builds buttons only once, until tag_resetButtonUI is set back
 * to false. Init also resets the house reputation multiplier to 1.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 支出界面管理：统一初始化各支出种类、生成按钮、清空本局支出统计
/// </summary>
public class PaymentController : MonoBehaviour
{
    List<IPayment> listPayment = new List<IPayment>();

    //按钮已生成，游戏结束时置回false
    [HideInInspector]
    public bool tag_resetButtonUI = false;

    [Header("买房名声递减系数")]
    public double houseReputationMul = 0.9;
    //当前买房名声倍率，每买一次房乘以houseReputationMul
    [HideInInspector]
    public double houseReputationMul_use = 1;

    public void AddPaymentItem(IPayment payment)
    {
        listPayment.Add(payment);
    }

    //每局开始时调用
    public void Init()
    {
        houseReputationMul_use = 1;
        for (int i = 0; i < listPayment.Count; i++)
        {
            listPayment[i].Init();
        }
    }

    public void SetButton(GameObject obj)
    {
        if (tag_resetButtonUI)
        {
            return;
        }
        for (int i = 0; i < listPayment.Count; i++)
        {
            listPayment[i].SetButton(obj);
        }
        tag_resetButtonUI = true;
    }

    public void ClearPaymentTotalValues()
    {
        for (int i = 0; i < listPayment.Count; i++)
        {
            listPayment[i].ClearTotalValues();
        }
    }
}
