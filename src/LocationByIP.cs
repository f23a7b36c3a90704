/*
 * Looks up the player's province from their public IP in two HTTP steps and caches it in a static
 * string. The coroutine started in Start first fetches the IP as plain text, then queries the
 * Baidu Map IP-location API with it. It deserialises the JSON into the
 * localData/Content/Address_Detail classes and stores the province in currentLocation, which
 * GetProvince returns. That value stays empty until a lookup succeeds. Awake publishes the most
 * recently awakened instance as a static reference.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocationByIP : MonoBehaviour
{
    public static LocationByIP instance;
    public static string currentLocation = string.Empty;
    private localData m_localData;
    private string url = "http://www.3322.org/dyndns/getip";
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GetPlayerLocal());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 获取当前的ip地址 防止玩家的gps异常
    /// </summary>
    /// <returns></returns>
    public string GetProvince()
    {
        return currentLocation;
    }
    public IEnumerator GetPlayerLocal()
    {
        // Waits one frame before sending the first request.
        yield return null;
        WWW www = new WWW(url);
        yield return www;
        string ip = string.Empty;
        try
        {
            string result = www.text;
            // The IP is the first line of the response. If reading it fails, ip stays empty and
            // the location request is still sent.
            string[] temp = result.Split('\n');
            ip = temp[0];
        }
        catch (Exception e)
        {
            print(e);
        }
        string localUrl_01 = "http://api.map.baidu.com/location/ip?ip=";
        string localUrl_02 = "&ak=YOUR_BAIDU_MAP_AK&coor=bd09ll";

        string localUrl = localUrl_01 + ip + localUrl_02;

        WWW www_local = new WWW(localUrl);
        yield return www_local;
        try
        {
            m_localData = JsonMapper.ToObject<localData>(www_local.text);
            if (m_localData != null)
            {
                // If content or address_detail is missing, this throws, the catch logs the error,
                // and currentLocation keeps its previous value.
                currentLocation = m_localData.content.address_detail.province;
            }

        }
        catch (Exception e)
        {
            print(e);
        }
    }
}

/// <summary>
/// Field names match the JSON keys, because LitJson maps members by name.
/// </summary>
public class localData
{
    public string address;
    public Content content;
    public int status;
}

public class Content
{
    public string address;
    public Address_Detail address_detail;
    public long point;
}

public class Address_Detail
{
    public string city;
    public int city_code;
    public string district;
    public string province = string.Empty;
    public string street;
    public string street_number;
}

public class Point
{
    public string x;
    public string y;
}
