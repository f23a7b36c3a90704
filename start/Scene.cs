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
        Add<GameStrartController>();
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

        EngineHost.LoadScene(() =>
        {
        });
    }

    static T Add<T>(string tag = "Untagged") where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.tag = tag;
        return go.AddComponent<T>();
    }
}
