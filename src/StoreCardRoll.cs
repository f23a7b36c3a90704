/*
 * Store tab that shows either a remove-ads button or a recover button, depending on the saved
 * tag_deleteAD flag. Enabling the tab refreshes the buttons and sets the price label. BuyDeleteAD
 * sets the flag, saves the user data through PlayerPrfsTools and refreshes the buttons again.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreCardRoll : MonoBehaviour
{
    //防止重复加载
    private bool tag_init;
    public GameObject objRemoveAD;
    public GameObject objRecover;
    public Text price_Text;
    private void OnEnable()
    {
        if (!tag_init)
        {
            SetDeleteADBtnAndRecoverBtn();
            price_Text.text = "￥12";
        }
    }

    //根据用户是否抽取过去广告选择是否点亮解除广告和恢复按钮
    public void SetDeleteADBtnAndRecoverBtn()
    {
        LocalSelfJsonData m_userData = PlayerPrfsTools.PlayData;
        if (m_userData.tag_deleteAD)
        {
            objRemoveAD.SetActive(false);
            objRecover.SetActive(true);
        }
        else
        {
            objRemoveAD.SetActive(true);
            objRecover.SetActive(false);
        }
    }

    //购买成功，删除广告
    public void BuyDeleteAD()
    {
        LocalSelfJsonData m_userData = PlayerPrfsTools.PlayData;
        m_userData.tag_deleteAD = true;
        PlayerPrfsTools.Instance.SaveUserData(m_userData);
        // Called after saving, so the buttons are redrawn from PlayData with the flag already set.
        SetDeleteADBtnAndRecoverBtn();
    }

}
