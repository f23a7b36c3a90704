/*
 * Test component that connects through NetManager, waits one second and sends a
 * get_current_progress request with a guest id, sample player values, a province and a platform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class NetTest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(CommitData("测试玩家",50, 2000000));

    }
    IEnumerator CommitData(string name, int age, long money)
    {
        yield return StartCoroutine(NetManager.instance.InitSocket());
        // InitSocket sets isInit before the receive thread connects, so the pause gives the
        // connection time; if the connection is not up yet, SocketSend starts a reconnect and
        // drops this request.
        yield return new WaitForSeconds(1f);
        if (NetManager.instance.ifIsInit())
        {
            JsonData data = new JsonData();

            data["openid"] = GetGuestId();
            data["name"] = name;
            data["age"] = age;
            data["money"] = money;
            data["province"] = LocationByIP.instance.GetProvince();
            data["plat"] = "android";  // android   adrid yyb     ios ios    windows pc
            NetManager.instance.SocketSend("get_current_progress", data);
        }

    }

    IEnumerator GetRankListData()
    {


        yield return StartCoroutine(NetManager.instance.InitSocket());

        yield return new WaitForSeconds(1f);
        if (NetManager.instance.ifIsInit())
        {
            JsonData data = new JsonData();
            NetManager.instance.SocketSend("get_user_ranklist", data);
        }

    }
    string GetGuestId()
    {
        if (PlayerPrefs.GetString("openid") == string.Empty)
        {
            // Stores the first 16 characters of a new GUID once, so later calls return the same
            // id.
            PlayerPrefs.SetString("openid", System.Guid.NewGuid().ToString().Substring(0, 16));
            PlayerPrefs.Save();
        }
        return PlayerPrefs.GetString("openid");
    }
}
