/*
 * One diamond offer entry. SetMsg fills in the corner mark, icon, amounts and price from its data,
 * and hooks the button to start payment. A click plays a sound and records the offer on
 * StoreDiamond, so BuyDiamond knows what to credit. It then shows the loading screen and calls
 * Pay.Buy with goodsCode converted to an integer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoreGoodsDiamond : MonoBehaviour
{
    /// <summary>
    /// 商品标头图片
    /// </summary>
    public Image imgCornerMark;
    public Text txCornerMark;

    /// <summary>
    /// 图标图片
    /// </summary>
    public Image imgIcon;
    public Text txGet;
    public Text txExGet;
    public Text txCost;
    public Button btn;

    public void SetMsg(StoreGoodsDiamondData p_data)
    {
        imgCornerMark.gameObject.SetActive(p_data.tag_showCornerMark);
        txCornerMark.text = p_data.strCornerMark;
        
		imgIcon.sprite = GameDataController._instance.m_StoreCtrl.m_StoreDiamond.GetIcon(p_data.iconName);
        txGet.text = string.Empty + p_data.fixedValue;
        if (p_data.exValue != 0)
        {
            txExGet.text = "+" + p_data.exValue;
        }
        else
        {
            txExGet.text = string.Empty;
        }
        txCost.text ="¥"+ p_data.cost;

        // Listeners accumulate, so each SetMsg call adds another handler to the button.
        btn.onClick.AddListener(() =>
        {
            GameSoundController._instance.PlayOnClickButtonSound();
            GameDataController._instance.m_StoreCtrl.m_StoreDiamond.SetCurDiamondData(p_data);
            GameDataController._instance.m_StoreCtrl.ShowLoading();
            // goodsCode must be an integer string; Convert.ToInt32 throws FormatException
            // otherwise and returns 0 for null.
            GameDataController._instance.m_Pay.Buy(Convert.ToInt32(p_data.goodsCode));
        });
    }
}
