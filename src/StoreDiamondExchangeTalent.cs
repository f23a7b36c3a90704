/*
 * Confirmation dialog for trading diamonds for science (talent) points. Init stores the chosen
 * offer, shows the amount received and the diamond cost, and opens the dialog. ExChange either
 * sends the player to the diamond tab through the science tree hint when diamonds fall short, or
 * deducts the cost, adds the points, saves and refreshes the displays. The dialog closes in both
 * cases, and also on Cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreDiamondExchangeTalent : MonoBehaviour
{
    public Text txGet;
    public Text txCost;
    private int count;
    private StoreGoodsTalentData curData;
    //获取钻石商品的信息，显示界面
    public void Init(StoreGoodsTalentData p_data)
    {
        curData = p_data;
        // The amount received is base plus bonus; for example, 10 + 2 gives 12.
        count = curData.fixedValue + curData.exValue;
        txGet.text = count + string.Empty;
        txCost.text = curData.cost+string.Empty;
        gameObject.SetActive(true);
    }
    //确定兑换
    public void ExChange()
    {
        LocalSelfJsonData m_userData = PlayerPrfsTools.PlayData;
        //若钻石不足，跳转到购买钻石界面
        if (m_userData.diamond < curData.cost)
        {
            GameSoundController._instance.PlayOnClickButtonSound();
            GameDataController._instance.m_ScienceTreeController.tag_NotEnough_diamond = true;
            GameDataController._instance.m_ScienceTreeController.tag_ShowStore = true;
            GameDataController._instance.m_ScienceTreeController.tabType = TabType_OutLine.Diamond;
            GameDataController._instance.m_ScienceTreeController.ShowHit();
        }
        else//减去钻石扣除的数量，增加天赋点
        {
            GameSoundController._instance.PlayAddMoneySound();
            m_userData.diamond -= curData.cost;
            // Reports the exchange as a single purchase priced in diamonds.
            TDAnalytics.SendPurchase("exChange",1,curData.cost);
            m_userData.sciencePoint += count;
            // Saved once, after both the deduction and the addition, so the stored data changes in
            // a single write.
            PlayerPrfsTools.Instance.SaveUserData(m_userData);
            GameDataController._instance.m_GameStrartController.RefreshScienceButton();
            GameDataController._instance.m_GameStrartController.ShowDiamond();
            GameDataController._instance.m_GameStrartController.ShowSciencePoint();
        }
        gameObject.SetActive(false);
    }
    //取消兑换
    public void Cancel() 
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
    }
}
