/*
 * Runs a research panel backed by a server. On enable it registers for "project_rsp" replies and
 * requests current progress; confirming a research sends the chosen project's serverID. OnRecieve
 * parses each reply and dispatches it by type to the progress, research or donation handler. These
 * handlers fill the progress bars or the feedback text, and a successful research also charges the
 * player. Every request subscribes a timeout watcher to checkTimeoutEvent, which Update runs each
 * frame, and an expired watcher sets its flag so a late reply is dropped. Init(Player) must run
 * before any click, as it sets the player and builds the item list.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class Payment_EasterEgg : MonoBehaviour,IRecieveFromServer
{
    public string name = "EasterEgg";

    private Player m_Player;
    public Transform objEasterEgg_parent;
    public Text cost_UI;
    public GameObject ObjBG;
    public GameObject notEnough_Obj;
    public GameObject objBtn_Pre;
    public GameObject introduce_Obj;
    public Text txItem;
    public Text txProperty;
    public GameObject objBg_Mask;
    public GameObject objNotEnough;
    public GameObject objLoading;
    public GameObject objFeedback;
    public Text txFeedback;
    public long TotalValues;

    public double discount = 1;

    /// <summary>
    /// The entry from the last click. Cancel, a refused Pay(), and the research and donation
    /// timeouts clear it.
    /// </summary>
    public Payment_EasterEgg_Data curEasterEgg;
    public long CurCostMoney  //实际金额
    {
        get
        {
            // With nothing chosen the price is 0.
            if (curEasterEgg == null)
            {
                return 0;
            }
            else
            {
                return System.Convert.ToInt64(curEasterEgg.money * discount);
            }
        }
    }
    /// <summary>
    /// Filled by Init in ResearchData_List order, so a button's index is its position here; each
    /// entry also holds its button's progress image and text.
    /// </summary>
    private List<Payment_EasterEgg_Data> listEasterEgg = new List<Payment_EasterEgg_Data>();
    #region 检查连接超时
    /// <summary>
    /// Each limit is one second of accumulated Time.deltaTime. A counter grows only while its
    /// watcher is subscribed, and a set flag makes the matching reply handler return early.
    /// </summary>
    private float checkProgressTimeLimit = 1;
    private float curCheckProgress = 0;
    private bool tag_CheckProgressTimeout = false;

    private float checkResearchTimeLimit = 1;
    private float curCheckResearch = 0;
    private bool tag_CheckResearchTimeout = false;

    private float checkDonationTimeLimit = 1;
    private float curCheckDonation = 0;
    private bool tag_CheckDonationTimeout = false;

    /// <summary>
    /// Multicast hook holding whichever watchers are active, so separate requests time out
    /// independently.
    /// </summary>
    private delegate void CheckTimeout();
    private event CheckTimeout checkTimeoutEvent;

    private void OnEnable()
    {
        // Registers before the progress request goes out, so the reply handler is already in place
        // when the answer arrives.
        Register();
        StartCoroutine(OnlyCheckProgress());
    }

    private void Update()
    {
        // Runs each subscribed watcher once per frame; with none subscribed, nothing happens.
        if(checkTimeoutEvent != null)
        {
            checkTimeoutEvent();
        }
    }

    /// <summary>
    /// The flags and counters are reset so that a timeout from an earlier opening does not drop
    /// replies on the next one. The progress watcher goes too; OnEnable subscribes a new one.
    /// </summary>
    private void OnDisable()
    {
        checkTimeoutEvent -= CheckProgressTimeout;
        UnRegister();
        ResetData();
    }
    #endregion
    public void Cancel()
    {
        curEasterEgg = null;
        ObjBG.SetActive(false);
        objBg_Mask.SetActive(false);
        notEnough_Obj.SetActive(false);
    }

    public void Pay()  //购买确认
    {
        // Only affordability is checked here; the money is deducted in GetResearchData once the
        // server reports success.
        if (m_Player.money < CurCostMoney)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            ObjBG.SetActive(false);
            objNotEnough.SetActive(true);
            curEasterEgg = null;
        }
        else
        {
            GameSoundController._instance.PlayCostMoneySound();
            StartCoroutine(SendResearchMsg(curEasterEgg.serverID));
            ObjBG.SetActive(false);
            // The mask and loading panel stay up while the reply is awaited; the reply or the
            // timeout hides the loading panel.
            objBg_Mask.SetActive(true);
            objLoading.SetActive(true);
        }
    }

    public void Pay(string str, int m)  //商品索引
    {
        //基础情况过滤
        if (GameDataController.isill)    //病危，只能接受选择，排除其他行动可能性
        {
            GameHintController._instance.ShowIsill(m_Player.GetCurrentillTime());
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        if (m_Player.tag_idleAbout) //事件触发，只能接受选择，排除其他行动可能性
        {
            string eventMsg = string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutAct"));
            GameHintController._instance.ShowOtherInformEventHint(eventMsg);
            GameHintController._instance.ShowHintText();
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        objBg_Mask.SetActive(true);
        // The selection must be set first, since ShowDetailMsg reads curEasterEgg rather than the
        // index.
        SetCurrentValue(listEasterEgg[m]);
        ShowDetailMsg(m);
        ObjBG.SetActive(true);
    }

    private void ShowDetailMsg(int m)
    {
        txItem.text = "您要研究“" + curEasterEgg.name + "”吗？";
        // "N0" prints the discounted price with group separators and no decimals.
        cost_UI.text = "将花费 " + CurCostMoney.ToString("N0");
        txProperty.text = CheckProperty(curEasterEgg);
    }

    /// <summary>
    /// Nonzero reputation or health adds an increase phrase, or a decrease phrase showing the
    /// magnitude; both zero yields an empty string.
    /// </summary>
    private string CheckProperty(Payment_EasterEgg_Data prd)  //对当前研究属性检测
    {
        string curText = string.Empty;
        if (prd.reputarion != 0)
        {
            if (prd.reputarion > 0)
            {
                curText += "名声加" + prd.reputarion + " ";
            }
            else
            {
                curText += "名声减" + -prd.reputarion + " ";
            }
        }
        if (prd.health != 0)
        {
            if (prd.health > 0)
            {
                curText += "健康加" + prd.health + " ";
            }
            else
            {
                curText += "健康减" + -prd.health + " ";
            }
        }
        return curText;
    }

    private void SetCurrentValue(Payment_EasterEgg_Data prd)
    {
        curEasterEgg = prd;
    }

    public void Init(Player m_Player)
    {
        this.m_Player = m_Player;
        // Old entries and buttons are cleared first, so calling Init again rebuilds the list
        // rather than appending to it.
        listEasterEgg.Clear();
        Transform parent = this.objEasterEgg_parent;
        foreach (Transform child in parent)
        {
            Destroy(child.gameObject);
        }
        //按表格生成项目按钮: 名称, 进度条, 进度文字
        for (int i = 0; i < GameDataController.ResearchData_List.Count; i++)
        {
            Research_Data data = GameDataController.ResearchData_List[i];
            GameObject preObj = Instantiate(objBtn_Pre, parent);
            preObj.transform.GetChild(0).GetComponent<Text>().text = data.name;
            // Copies the row's fields into a new entry, then binds the button's second and third
            // children as that entry's progress image and text.
            Payment_EasterEgg_Data easterEgg = new Payment_EasterEgg_Data { name = data.name, money = data.money, reputarion = data.reputarion, health = data.health, serverID = data.serverID };
            easterEgg.imgProgress = preObj.transform.GetChild(1).GetComponent<Image>();
            easterEgg.txProgress = preObj.transform.GetChild(2).GetComponent<Text>();
            listEasterEgg.Add(easterEgg);
            // curNum and easterEgg are declared inside the loop, so each listener keeps its own
            // index and entry.
            int curNum = i;
            preObj.GetComponent<Button>().onClick.AddListener(delegate () { Pay(easterEgg.name, curNum); });
        }
    }

    public long GetTotalValues()
    {
        return TotalValues;
    }
    public void ClearTotalValues()
    {
        TotalValues = 0;
    }

    public void Register()
    {
        NetManager.instance.RegisterFromServer(this, "project_rsp");
    }

    public void UnRegister()
    {
        NetManager.instance.UnRegisterFromServer(this, "project_rsp");
    }

    /// <summary>
    /// Any err other than "ok" ends handling before the type dispatch and ends the pending waits.
    /// Types other than the three listed are ignored.
    /// </summary>
    public void OnRecieve(string funcbody)
    {
        JsonData response = JsonMapper.ToObject(funcbody);
        if (response["err"].ToString() != "ok")
        {
            Debug.Log("Get EasterEgg Message Fail");
            objLoading.SetActive(false);
            objFeedback.SetActive(true);
            // The pending watchers expire on the next frame, so they stop and show their failure
            // text.
            curCheckProgress = checkProgressTimeLimit;
            curCheckResearch = checkResearchTimeLimit;
            curCheckDonation = checkDonationTimeLimit;
            return;
        }
        // The raw text is passed on rather than the parsed object, because each handler parses its
        // own typed class with JsonUtility.
        if (response["type"].ToString() == "selectProgress")
        {
            GetProgressData(funcbody);
        }
        else if (response["type"].ToString() == "research")
        {
            GetResearchData(funcbody);
        }
        else if (response["type"].ToString() == "donation")
        {
            GetDonationData(funcbody);
        }

    }

    IEnumerator OnlyCheckProgress()
    {
        // The watcher is subscribed before any socket setup, so connection time counts toward the
        // one-second limit.
        checkTimeoutEvent += CheckProgressTimeout;
        objBg_Mask.SetActive(true);
        objLoading.SetActive(true);
        // If the socket is not set up yet, this waits for InitSocket's coroutine to finish before
        // sending.
        if (!NetManager.instance.ifIsInit())
        {
            yield return StartCoroutine(NetManager.instance.InitSocket());
        }
        try
        {
            NetManager.instance.SocketSend("get_current_progress", "{}");
        }
        catch (System.Exception ex)
        {
            Debug.Log("SendProgressFail:" + ex);
            // Clears the socket's init state and rethrows, which ends this coroutine; the watcher
            // stays subscribed and later reports the timeout.
            NetManager.instance.SetIsInItFalse();
            throw;
        }
    }

    IEnumerator SendResearchMsg(int projectID)
    {
        // The counter and flag are reset before subscribing, so an earlier research timeout
        // neither drops this reply nor cuts this wait short.
        curCheckResearch = 0;
        tag_CheckResearchTimeout = false;
        checkTimeoutEvent += CheckResearchTimeout;
        if (!NetManager.instance.ifIsInit())
        {
            yield return StartCoroutine(NetManager.instance.InitSocket());
        }
        try
        {
            JsonData jsonData = new JsonData();
            jsonData["openid"] = GameDataController._instance.GetGuestId();
            // The payload pairs the guest id with the project's serverID.
            jsonData["projectId"] = projectID;
            NetManager.instance.SocketSend("research_project", jsonData);
        }
        catch (System.Exception ex)
        {
            Debug.Log("SendResearchFail:" + ex);
            NetManager.instance.SetIsInItFalse();
            throw;
        }
    }

    IEnumerator SendDonationMsg(int projectID)
    {
        // Reset as in SendResearchMsg; this request also raises the mask and loading panel itself.
        curCheckDonation = 0;
        tag_CheckDonationTimeout = false;
        checkTimeoutEvent += CheckDonationTimeout;
        objBg_Mask.SetActive(true);
        objLoading.SetActive(true);
        if (!NetManager.instance.ifIsInit())
        {
            yield return StartCoroutine(NetManager.instance.InitSocket());
        }
        try
        {
            JsonData jsonData = new JsonData();
            jsonData["openid"] = GameDataController._instance.GetGuestId();
            jsonData["projectId"] = projectID;
            NetManager.instance.SocketSend("research_project_donation", jsonData);
        }
        catch (System.Exception ex)
        {
            Debug.Log("SendDonationFail:" + ex);
            NetManager.instance.SetIsInItFalse();
            throw;
        }
    }

    private void GetProgressData(string funcbody)
    {
        // A reply arriving after the timeout is ignored, since the failure text is already shown.
        if (tag_CheckProgressTimeout)
        {
            return;
        }
        // Unsubscribing stops the watcher, so the timeout cannot fire once the data has arrived.
        checkTimeoutEvent -= CheckProgressTimeout;
        objLoading.SetActive(false);
        objBg_Mask.SetActive(false);
        ProgressData recieveData = JsonUtility.FromJson<ProgressData>(funcbody);
        // Each reported project is matched by serverID against every entry, and ids with no match
        // change nothing. The fill is progress divided by 100, and the label is progress rounded
        // by Convert.ToInt32 with a percent sign.
        foreach (ProgressMsg proMsg in recieveData.projectList)
        {
            foreach (Payment_EasterEgg_Data easterEgg_Data in listEasterEgg)
            {
                if (easterEgg_Data.serverID == proMsg.projectId)
                {
                    easterEgg_Data.imgProgress.fillAmount = proMsg.progress/100;
                    easterEgg_Data.txProgress.text = System.Convert.ToInt32(proMsg.progress).ToString() + " %";
                }
            }
        }
    }

    /// <summary>
    /// State -1 means the research failed, 0 means it is already complete, and 1 means success.
    /// Only success moves the progress bar and charges the discounted price, reputation and health.
    /// </summary>
    private void GetResearchData(string funcbody)
    {
        if (tag_CheckResearchTimeout)
        {
            return;
        }
        checkTimeoutEvent -= CheckResearchTimeout;
        ResearchData recieveData = JsonUtility.FromJson<ResearchData>(funcbody);
        // Stays null if no entry has the reply's projectId.
        Payment_EasterEgg_Data reseaData = null;
        foreach (Payment_EasterEgg_Data easterEgg_Data in listEasterEgg)
        {
            if (easterEgg_Data.serverID == recieveData.projectId)
            {
                reseaData = easterEgg_Data;
                break;
            }
        }

        if (recieveData.state == -1)
        {
            txFeedback.text = "研究失败";
        }
        else if (recieveData.state == 0)
        {
            txFeedback.text = "该研究已完成";
        }
        else if (recieveData.state == 1)
        {
            txFeedback.text = "研究成功";
            reseaData.txProgress.text = System.Convert.ToInt32(recieveData.progress).ToString() + " %";
            reseaData.imgProgress.fillAmount = recieveData.progress/100;
            // The charge is this entry's price times the current discount, computed here rather
            // than taken from curEasterEgg.
            m_Player.money -= System.Convert.ToInt64(reseaData.money * discount);
            m_Player.ChangeReputation(reseaData.reputarion);
            m_Player.ChangeHealth(reseaData.health);
        }
        // Feedback is shown for every state, including values other than -1, 0 and 1, which leave
        // the previous text in place.
        objFeedback.SetActive(true);
        objLoading.SetActive(false);
    }

    private void GetDonationData(string funcbody)
    {
        if (tag_CheckDonationTimeout)
        {
            return;
        }
        checkTimeoutEvent -= CheckDonationTimeout;
        DonationData recieveData = JsonUtility.FromJson<DonationData>(funcbody);
        // Shows the top contributor's name and amount, the amount with group separators.
        txFeedback.text = "当前" + recieveData.name + "贡献率最高\n";
        txFeedback.text += "贡献了" + recieveData.money.ToString("N0");
        objFeedback.SetActive(true);
        objLoading.SetActive(false);
    }

    private void CheckProgressTimeout()
    {
        // Update adds Time.deltaTime once per frame, so the limit is measured in seconds.
        curCheckProgress += Time.deltaTime;
        if (curCheckProgress >= checkProgressTimeLimit)
        {
            checkTimeoutEvent -= CheckProgressTimeout;
            // The flag makes a late progress reply return early; unlike the research and donation
            // timeouts, this one leaves curEasterEgg as it is.
            tag_CheckProgressTimeout = true;
            objLoading.SetActive(false);
            txFeedback.text = "网络不稳定,获取科研进度失败";
            objFeedback.SetActive(true);
        }
    }

    private void CheckResearchTimeout()
    {
        curCheckResearch += Time.deltaTime;
        if (curCheckResearch >= checkResearchTimeLimit)
        {
            checkTimeoutEvent -= CheckResearchTimeout;
            tag_CheckResearchTimeout = true;
            objLoading.SetActive(false);
            txFeedback.text = "网络不稳定,研发失败";
            objFeedback.SetActive(true);
            curEasterEgg = null;
        }
    }

    private void CheckDonationTimeout()
    {
        curCheckDonation += Time.deltaTime;
        if (curCheckDonation >= checkDonationTimeLimit)
        {
            checkTimeoutEvent -= CheckDonationTimeout;
            tag_CheckDonationTimeout = true;
            objLoading.SetActive(false);
            txFeedback.text = "网络不稳定,查询贡献率失败";
            objFeedback.SetActive(true);
            curEasterEgg = null;
        }
    }

    private void ResetData()
    {
        // Clears every flag and counter together. OnlyCheckProgress depends on this, because
        // unlike the other two requests it does not reset its own counter.
        tag_CheckProgressTimeout = false;
        curCheckProgress = 0;
        tag_CheckResearchTimeout = false;
        curCheckResearch = 0;
        curCheckDonation = 0;
        tag_CheckDonationTimeout = false;
    }
}
