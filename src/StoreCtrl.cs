/*
 * Top-level store panel that opens on a chosen tab and locks or unlocks the heirloom tab. The Show
 * methods activate the science tree controller and this object, then select the diamond, talent or
 * heirloom tab through m_TabCtrl_OutLine. The diamond and talent entry points first require
 * GameStrartController.CheckName to pass. Every enable re-checks the heirloom unlock, and only the
 * first enable selects the first tab. Other scripts reach the diamond, talent and exchange
 * sub-panels through the public fields.
 */
using UnityEngine;

public class StoreCtrl : MonoBehaviour
{
    //防止重复加载
    private bool tag_init;

    public GameObject objLoading;
    public TabCtrl_OutLine m_TabCtrl_OutLine;
    public StoreDiamond m_StoreDiamond;
    public StoreTalent m_StoreTalent;
    public StoreDiamondExchangeTalent m_StoreDiamondExchangeTalent;
    public GameObject objHeirloomLock;
    public GameObject btn_cardRoll;
    public GameObject btn_diamond;
    public GameObject btn_talent;
     public GameObject btn_heirloom;

    private void Start()
    {
        btn_cardRoll.SetActive(false);
        btn_diamond.SetActive(false);
        btn_talent.SetActive(false);
        btn_heirloom.SetActive(true);
    }
    private void OnEnable()
    {
        // Because of tag_init, the default tab is selected only on the first enable, so later
        // openings keep whichever tab was last shown.
        if (!tag_init)
        {
            tag_init = true;
            m_TabCtrl_OutLine.ShowFirstTab();
        }
        CheckUnlockHeirloom();
    }

    //显示商城
    public void ShowStore()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        GameDataController._instance.m_ScienceTreeController.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    //显示商城，并且选中钻石页签，添加验证机制，防止玩家切换名字后打开商店，出现BUG
    public void ShowStoreDiamond()
    {
        if (!GameDataController._instance.m_GameStrartController.CheckName())return;
        GameDataController._instance.m_ScienceTreeController.gameObject.SetActive(true);
        // SetActive(true) runs OnEnable at once, so on the first opening ShowFirstTab runs and is
        // then overridden by ShowTargetTab.
        gameObject.SetActive(true);
        m_TabCtrl_OutLine.ShowTargetTab(TabType_OutLine.Diamond);
    }
    //显示商城，并且选中天赋页签，添加验证机制，防止玩家切换名字后打开商店，出现BUG
    public void ShowStoreTalent()
    {
        if (!GameDataController._instance.m_GameStrartController.CheckName())return;
        GameDataController._instance.m_ScienceTreeController.gameObject.SetActive(true);
        gameObject.SetActive(true);
        m_TabCtrl_OutLine.ShowTargetTab(TabType_OutLine.Talent);
    }
    //显示商城，并且选中传家宝页签
    public void ShowStoreHeirloom()
    {
        GameDataController._instance.m_ScienceTreeController.gameObject.SetActive(true);
        gameObject.SetActive(true);
        m_TabCtrl_OutLine.ShowTargetTab(TabType_OutLine.HeirloomTreasure);
    }
    //支付成功后，显示加载界面
    public void ShowLoading() 
    {
        objLoading.SetActive(true);
    }

    //根据等级判断是否解锁传家宝
    public void CheckUnlockHeirloom()
    {
        int curFamilyLv = GameDataController.familyLevel;
        LocalSelfJsonData tempData = PlayerPrfsTools.PlayData;
        // Unlocked if the family level reaches the tree's unlockHeirloomLv, the test flag is set,
        // or the saved tag_unlockHeirloom is true. For example, level 5 with a threshold of 5
        // unlocks it.
        if (curFamilyLv >= GameDataController._instance.m_ScienceTreeController.unlockHeirloomLv 
        || GameDataController._instance.m_ScienceTreeController.tag_testHeirloom
        || tempData.tag_unlockHeirloom)
        {
            objHeirloomLock.SetActive(false);
        }
        else
        {
            objHeirloomLock.SetActive(true);
        }
    }
}
