/*
 * Handles a purchase: Buy asks PaymentStandIn.Buy, grants the goods on success and hides the
 * store's loading overlay either way. PuchaseSuccess compares the product code as a string against
 * the ad removal code, then the diamond goods, then the talent goods, and grants the first match.
 */
using UnityEngine;

/// <summary>
/// 支付：按商品代码下单，支付成功后发放商品
/// </summary>
public class Pay : MonoBehaviour
{
    public StoreCardRoll m_StoreCardRoll;
    //去广告的商品代码
    public int deleteADGoodsCode = 200007;

    //发起支付  goodsCode 为订单商品代码
    public void Buy(int goodsCode)
    {
        if (PaymentStandIn.Buy(goodsCode))
        {
            // The code is passed as text with no receipt, the same form PuchaseSuccess compares
            // against.
            PuchaseSuccess(goodsCode.ToString(), null);
        }
        else
        {
            Debug.Log("支付未完成：" + goodsCode);
        }
        GameDataController._instance.m_StoreCtrl.objLoading.SetActive(false);
    }

    //支付成功，按商品代码发放钻石、天赋点或去广告
    public void PuchaseSuccess(string productId, string receipt)
    {
        if (productId == deleteADGoodsCode.ToString())
        {
            m_StoreCardRoll.BuyDeleteAD();
            return;
        }
        foreach (StoreGoodsDiamondData data in GameDataController.StoreGoodsDiamond_Data)
        {
            if (data.goodsCode == productId)
            {
                GameDataController._instance.m_StoreCtrl.m_StoreDiamond.SetCurDiamondData(data);
                GameDataController._instance.m_StoreCtrl.m_StoreDiamond.BuyDiamond();
                return;
            }
        }
        // Reached only when no diamond goods match; a code found in neither table grants nothing.
        foreach (StoreGoodsTalentData data in GameDataController.StoreGoodsTalent_Data)
        {
            if (data.goodsCode == productId)
            {
                GameDataController._instance.m_StoreCtrl.m_StoreTalent.SetCurTalentData(data);
                GameDataController._instance.m_StoreCtrl.m_StoreTalent.BuySciencePoint();
                return;
            }
        }
    }
}
