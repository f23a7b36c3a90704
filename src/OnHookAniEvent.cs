/*
 * AfterEntrust shows a localized hint with the current checkpoint's former addition formatted as
 * money, then hides the entrust animation object.
 */
using UnityEngine;

public class OnHookAniEvent : MonoBehaviour
{
    public GameObject objEntrustAni;
    /// <summary>
    /// 委托后调用
    /// </summary>
	public void AfterEntrust()
    {
        // The {0} placeholder in the localized text receives the formatted amount.
        string strText = string.Format(LanguageController.GetText("tx_code_OnHookCheckEntrustSuccessful"), MoneyFormat.Default(GameDataController._instance.m_OnHookController.curCheckPoint.GetFormerAddition()));        
        MainHintController._instance.ShowMainOtherHint(strText, true, true, HintType_MainOther.Common);
        MainHintController._instance.ShowHintText();
        objEntrustAni.SetActive(false);
    }
}
