// 宿主 (代替 Unity 的场景): 建场景中的对象, 设置场景才有的值, 载入场景
using System;
using UnityEngine;

public static class Scene
{
    public static void Make()
    {
        // 游戏服务器在本机
        if (Environment.GetEnvironmentVariable("GAME_SERVER_HOST") == null)
            Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");

        Add<GameDataController>();
        Add<GameSoundController>();
        Add<ButtonController>();
        Add<FileController>().languageType = LanguageType.ChineseSimplified;
        Add<GameLoadingController>();
        // 开始菜单在载入完成前缩为 0; 它的面板由按钮打开
        GameStrartController menu = Add<GameStrartController>();
        menu.transform.localScale = Vector3.zero;
        menu.objSummary = Hide<SelfSummaryController>().gameObject;
        menu.objAchievement = Hide<AchievementShow>().gameObject;
        menu.objScienceTree = Hide<ScienceTreeController>().gameObject;
        menu.objSetting = Hide<GameSettingManager>().gameObject;
        menu.objStore = Hide<StoreCtrl>().gameObject;
        Add<GameHintController>();
        Add<MainHintController>();
        Add<ADManager>();
        Add<LeDouManager>();
        Add<NetManager>().useLocalServer = true;
        Add<LocationByIP>();
        Add<AnnouncementManager>();
        Add<Player>("Player");
        Add<UIController>("UIController");
        Add<ShopController>("shop");
        Add<PackControl>("pack");
        Add<IndustryController>("IndustryPanel");
        Add<GuidController>("guidController");

        // 场景中隐藏的面板, 按钮打开时才 OnEnable
        Hide<BuyController>();
        Hide<SealController>();
        Hide<BuyPackRoom>();
        Hide<BuyIndustryController>();
        Hide<SaleIndustryController>();
        Hide<GoodsSelect>();
        Hide<ChallengeController>();
        Hide<Payment_EasterEgg>();
        // 挂机的计算器在面板之外, 面板隐藏时也在运行
        OnHookController onHook = Hide<OnHookController>();
        onHook.tfItemCalculator = new GameObject("OnHookCalculator").transform;
        // 产业的预制体不在场景中
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        OnHookItem itemPre = Add<OnHookItem>();
        itemPre.transform.SetParent(prefabs.transform);
        onHook.objItemPre = itemPre.gameObject;
        Hide<OnHookMap>();
        Hide<OnHookSoloAddition>();
        Hide<OnHookManagerSelect>();
        Hide<OnHookEntrustIn>();
        Hide<OnHookTargetTimeIncome>();
        Hide<OnHookMulTime>();
        Add<ClassmatesReunionPointRun>().transform.SetParent(Hide<ClassmatesReunionController>().transform);

        EngineHost.LoadScene(() =>
        {
            foreach (GameObject panel in new[] { menu.objSetName, menu.objSetNameFinish, menu.objRewriteName, menu.objRewriteNameFinish, menu.objConfirmUseScienceTree, menu.objHint, menu.objMenuTop })
                panel.SetActive(false);
            // 产业的解锁价格在锁上, 挂机引导的文字在引导框上
            itemPre.txUnlock.transform.SetParent(itemPre.objlock.transform);
            onHook.m_OnHookGuid.txStep.transform.SetParent(onHook.m_OnHookGuid.objStep.transform);
        });
    }

    static T Hide<T>() where T : MonoBehaviour
    {
        T t = Add<T>();
        t.gameObject.SetActive(false);
        return t;
    }

    static T Add<T>(string tag = "Untagged") where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.tag = tag;
        return go.AddComponent<T>();
    }
}
