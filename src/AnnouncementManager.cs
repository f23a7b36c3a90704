/*
 * Downloads a JSON announcement file over HTTP when the component starts and parses it with
 * LitJson into AnnouncementJsonClass. The notice fields are copied into the static
 * AnnoucementContent strings and onto three Text fields. The type set through SetAnnouncementType
 * chooses between the update texts plus the update button and the in-game texts, and it is read
 * only when the response is parsed. ShowAnnouncement and CloseAnnouncement switch the panel and
 * GameDataController.tag_hasAnounce. Closing a panel that was opened with tag_autoShow set hands
 * control on to the offline-income display.
 */
#pragma warning disable CS0414

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;

public class AnnouncementJsonClass
{
    public List<Notice> notice { get; set; }
    public List<Festival> activity { get; set; }
}


public class Notice
{
    public string title { get; set; }
    public string content { get; set; }

    public string titleUpdate { get; set; }
    public string updateContent { get; set; }
    public string date { get; set; }
}

public class Festival
{
    public string title { get; set; }
    public string content { get; set; }
    public string date { get; set; }
}



public class AnnouncementManager : MonoBehaviour
{
    /// <summary>
    /// GameLoadingController treats the default "0.0.0" as no known server version, and then the
    /// in-game notice does not pop up by itself.
    /// </summary>
    public static string Net_version = "0.0.0";

    public Text txNoticeTitle;
    public Text txNoticeContent;
    public Text txNoteceDate;
    public GameObject appstoreUpdate;

    private int type;
    public bool tag_autoShow = false;

    private AnnouncementJsonClass af;
    void Start()
    {
        af = new AnnouncementJsonClass();
        DownloadAnnoucement();
    }


    void Update()
    {

    }

    /// <summary>
    /// 下载公告
    /// </summary>
    public void DownloadAnnoucement()
    {
        // Texts are cleared before the request, so a download or parse that fails leaves the panel
        // blank instead of showing older text.
        SetContent();
        StartCoroutine("GetNoticeJsonMsg");
    }


    /// <summary>
    /// 将公告文本初始化
    /// </summary>
    private void SetContent()
    {
        txNoticeTitle.text = string.Empty;
        txNoticeContent.text = string.Empty;
        txNoteceDate.text = string.Empty;
    }


    IEnumerator GetNoticeJsonMsg()
    {
        WWW w = new WWW("http://game.example/taptap/notice_Info.txt");
        //获得了游戏公告内容
        yield return w;

        try
        {
            // The first three bytes of the response are skipped before UTF-8 decoding; a response
            // shorter than three bytes throws here and ends in the empty catch.
            string str = System.Text.Encoding.UTF8.GetString(w.bytes, 3, w.bytes.Length - 3);
            //解析游戏公告内容
            af = JsonMapper.ToObject<AnnouncementJsonClass>(str);

            //解析公告显示内容
            if (af.notice.Count > 0)
            {
                // Each notice overwrites the same statics and Text fields, so only the last entry
                // stays: with two notices the panel shows the second one's title, content and
                // date. A missing notice key leaves the list null, and the Count check above
                // throws into the catch.
                foreach (var item in af.notice)
                {

                    AnnoucementContent.strNoticetitle = item.title;
                    AnnoucementContent.strNoticeContent = item.content;
                    AnnoucementContent.strNoticeDate = item.date;


                    AnnoucementContent.strNoticetitleUpdate = item.titleUpdate;
                    AnnoucementContent.strNoticeUpdateContent = item.updateContent;
                    //1是安卓或者苹果版本检测更新公告，0是游戏内公告
                    if (type == 1)
                    {
                        txNoticeTitle.text = AnnoucementContent.strNoticetitleUpdate;
                        txNoticeContent.text = AnnoucementContent.strNoticeUpdateContent;
                        txNoteceDate.text = AnnoucementContent.strNoticeDate;
                        // The store-update button is switched on only in this branch; the in-game
                        // branch leaves it as it was.
                        appstoreUpdate.SetActive(true);
                    }
                    else
                    {
                        txNoticeTitle.text = AnnoucementContent.strNoticetitle;
                        txNoticeContent.text = AnnoucementContent.strNoticeContent;
                        txNoteceDate.text = AnnoucementContent.strNoticeDate;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        w.Dispose();


    }




    public void CloseAnnouncement()
    {
        // 播放按钮声音
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        this.gameObject.SetActive(false);
        // Only a panel that was opened automatically clears both flags and starts the
        // offline-income display; a manual close just hides the panel.
        if (tag_autoShow)
        {
            tag_autoShow = false;
            GameDataController.tag_hasAnounce = false;
            //交出控制权；
            GameDataController._instance.m_OnHookController.m_OnHookOfflineIncome.ShowOfflineIncome();
        }
    }
    /// <summary>
    /// The type takes effect only if it is set before the download is parsed; EnterGame passes 1
    /// for an update notice and 0 otherwise.
    /// </summary>
    public void SetAnnouncementType(int typeInt = 0)
    {
        type = typeInt;
    }

    /// <summary>
    /// Sets the flag, plays a sound and shows the panel.
    /// </summary>
    public void ShowAnnouncement()
    {
        GameDataController.tag_hasAnounce = true;
        GameSoundController._instance.PlayOnClickButtonSound();
        gameObject.SetActive(true);
    }

    public void OnClickIOSUpdate()
    {
        Application.OpenURL("http://game.example/updateUrl/taptap");
    }
}

public class AnnoucementContent
{

    //游戏文公告
    public static string strNoticetitle = string.Empty;
    public static string strNoticeContent = string.Empty;
    //游戏更新公告
    public static string strNoticetitleUpdate = string.Empty;
    public static string strNoticeUpdateContent = string.Empty;
    //游戏文公告更新日期
    public static string strNoticeDate = string.Empty;
}
