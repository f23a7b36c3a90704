/*
 * Displays ranking rows under tfContent. Init must run first: it finds the Player, clears the
 * challenge flag and registers for the server's ranking reply. ShowLocalData merges the saved list
 * with the current player during a game and sorts it by money. ShowWorldData clears the rows and
 * triggers a request whose reply reaches OnRecieve. Every path redraws through ShowList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏中的排行榜：本地榜（存档RanklistData，游戏中加上当前玩家），世界榜（服务器的排行），总资产过两亿后显示挑战入口
/// </summary>
public class TopController : MonoBehaviour, IRecieveFromServer
{
    public Transform tfContent;
    public GameObject topItemPre;
    public GameObject objChallenge;

    //达成挑战条件后显示挑战入口，游戏结束时重置
    [HideInInspector]
    public bool tag_showChallenge = false;

    private Player m_Player;

    public void Init()
    {
        // Needs an object tagged Player carrying a Player component. ShowLocalData reads m_Player,
        // so it fails if called before Init.
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        tag_showChallenge = false;
        // The reply name must match what the server sends, or OnRecieve is never reached.
        NetManager.instance.RegisterFromServer(this, "get_user_ranklist_rsp");
    }

    public void ShowLocalData()
    {
        objChallenge.SetActive(tag_showChallenge);

        List<RanklistPlayer> listPlayer = new List<RanklistPlayer>();
        // A save that yields no object or no list leaves only the current player, or nothing, to
        // show.
        RanklistJsonData jd = JsonUtility.FromJson<RanklistJsonData>(PlayerPrefs.GetString("RanklistData"));
        if (jd != null && jd.listRanklistPlayer != null)
        {
            listPlayer.AddRange(jd.listRanklistPlayer);
        }
        RanklistPlayer self = new RanklistPlayer();
        self.name = PlayerPrfsTools.PlayData.name;
        self.money = m_Player.GetTotalMoney();
        // The current player's entry is built every time but shown only while a game is running.
        // Before that, only saved entries appear.
        if (GameDataController.isGameStart)
            listPlayer.Add(self);
        //按资产从高到低
        listPlayer.Sort(delegate (RanklistPlayer a, RanklistPlayer b) { return b.money.CompareTo(a.money); });
        // The sort runs in descending order, e.g. 500 before 300. List.Sort is not stable, so
        // entries with equal money may appear in any order.
        ShowList(listPlayer);
    }

    //世界榜：向服务器请求get_user_ranklist，回复在OnRecieve中显示
    public void ShowWorldData()
    {
        // Clears the old rows at once, so stale names are not shown while the reply is pending.
        ShowList(new List<RanklistPlayer>());
        GameDataController._instance.m_UIController.TestGetMsgFromServer();
    }

    //get_user_ranklist_rsp：服务器排好的名单
    public void OnRecieve(string funcbody)
    {
        // The server's order is used as is. No sorting happens here, and rank numbers follow list
        // position.
        ShowList(JsonUtility.FromJson<RanklistJsonData>(funcbody).listRanklistPlayer);
    }

    private void ShowList(List<RanklistPlayer> listPlayer)
    {
        // Existing rows are destroyed before new ones are added, so each call redraws the whole
        // list.
        foreach (Transform item in tfContent)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < listPlayer.Count; i++)
        {
            GameObject obj = Instantiate(topItemPre, tfContent);
            // Relies on the prefab's child order: rank, name, money. Rank is the index plus one,
            // so the list must already be ordered. "N0" adds group separators and no decimals,
            // following the current culture.
            obj.transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();
            obj.transform.GetChild(1).GetComponent<Text>().text = listPlayer[i].name;
            obj.transform.GetChild(2).GetComponent<Text>().text = listPlayer[i].money.ToString("N0");
        }
    }
}
