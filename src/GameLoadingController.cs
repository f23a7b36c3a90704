/*
 * Shows a loading bar that creeps toward 99 percent until EnterGame is called. EnterGame then sets
 * the bar to 100, reveals the start screen by scale, decides whether to pop up the announcement,
 * sends the login log and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameLoadingController : MonoBehaviour
{
    public Slider m_slider;
    public Text m_slider_Text;

    private int progress_count;
    private bool isLoadingSuccess;
    public GameStrartController m_GameStrartController;

    public AnnouncementManager m_AnnouncementManager;
    // Use this for initialization
    void Start()
    {
        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        progress_count = 0;
        StartCoroutine(LoadingGame());
    }

    // Update is called once per frame
    void Update()
    {

    }


    IEnumerator LoadingGame()
    {
        yield return null;
        while (true)
        {
            // At one step per 0.02 seconds the bar reaches 99 after about two seconds and then
            // waits; EnterGame setting isLoadingSuccess stops it earlier.
            if (progress_count < 99 && !isLoadingSuccess)
            {
                progress_count++;
                m_slider.value = progress_count;
                m_slider_Text.text = progress_count + "%";
                yield return new WaitForSeconds(0.02f);
            }
            else
                break;
        }

    }

    /// <summary>
    /// 进入游戏场景
    /// </summary>
    public void EnterGame()
    {
        //更新公告，查看版本，自动弹出一次公告；
        GameDataController.tag_enterGame = true;
        isLoadingSuccess = true;
        progress_count = 100;
        m_slider_Text.text = progress_count + "%";
        m_slider.value = progress_count;
        m_GameStrartController.gameObject.transform.localScale = new Vector3(1, 1, 1);
        m_GameStrartController.RefreshScienceButton();

        // When the version check passes, the update notice (type 1) opens by itself.
        if (PublicTools.CheckVersion(Application.version))
        {
            //版本更新,弹出公告：
            m_AnnouncementManager.SetAnnouncementType(1);
            m_AnnouncementManager.ShowAnnouncement();
            m_AnnouncementManager.tag_autoShow = true;
        }
        else
        {
            m_AnnouncementManager.SetAnnouncementType(0);
            LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
            // The in-game notice opens only once per server version: "0.0.0" means no version is
            // known, and saving the version stops a repeat on later launches.
            if (playData.gameVersion != AnnouncementManager.Net_version && AnnouncementManager.Net_version != "0.0.0")
            {
                m_AnnouncementManager.ShowAnnouncement();
                m_AnnouncementManager.tag_autoShow = true;
                playData.gameVersion = AnnouncementManager.Net_version;
                PlayerPrfsTools.Instance.SaveUserData(playData);
            }
        }

        Tracking.Instance.login(Tracking.Instance.getDeviceId());//登陆时调用登陆日志
        Destroy(gameObject);
    }
}
