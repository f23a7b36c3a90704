/*
 * Runs the partner panel: one button per partner, a detail panel, dating and marriage. Init builds
 * the buttons once and hides them all at the start of each game. SetPersonItem then shows the
 * default partners and records them in listDefaultIsShow, which Appointment_Person.Appear also
 * adds to. Associate spends money on the partner picked by ShowPersonMsg and marries once
 * affection reaches 100. ResetData undoes a game: it returns shown partners to the roll pool,
 * divorces, and clears affection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 约会（伴侣）面板：每个伴侣一个按钮。开局只显示默认出现的伴侣（表中"default"），
/// 其余由翻牌、传家宝等逐个显示。
/// </summary>
public class AppointmentController : MonoBehaviour
{
    public GameObject objPerson_Pre;
    public Transform tfContent;

    //伴侣信息面板
    public GameObject objPersonMsg;
    public Image imgHead;
    public Text txName;
    public Text txMeetWords;
    public Text txAssociateCost;

    /// <summary>
    /// 本局已显示（不再参与翻牌）的伴侣
    /// </summary>
    public List<Appointment_Person> listDefaultIsShow = new List<Appointment_Person>();

    /// <summary>
    /// ShowPersonMsg sets this and Associate reads it, so the detail panel must be opened first.
    /// </summary>
    private Appointment_Person curPerson;
    private bool tag_init;

    public void Init()
    {
        //按钮只创建一次
        if (!tag_init)
        {
            tag_init = true;
            foreach (Appointment_Person person in GameDataController.Appointment_Persons_Datas.Values)
            {
                // A separate variable per iteration, so each listener captures its own partner.
                Appointment_Person temp = person;
                GameObject obj = Instantiate(objPerson_Pre, tfContent);
                obj.GetComponent<Image>().sprite = temp.spHead;
                obj.GetComponentInChildren<Text>().text = temp.name;
                obj.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    ShowPersonMsg(temp);
                });
                // The button is stored on the shared partner data, so the hide loops and Appear
                // can reach it.
                temp.objBtn = obj;
            }
        }
        // This runs on every Init, so each new game starts with all buttons hidden and an empty
        // shown list.
        foreach (Appointment_Person person in GameDataController.Appointment_Persons_Datas.Values)
        {
            person.objBtn.SetActive(false);
        }
        listDefaultIsShow.Clear();
        objPersonMsg.SetActive(false);
    }

    /// <summary>
    /// 显示默认出现的伴侣（家族势力、挂机专属且未解锁的不显示）
    /// </summary>
    public void SetPersonItem()
    {
        foreach (Appointment_Person person in GameDataController.Appointment_Persons_Datas.Values)
        {
            // Only default partners that belong to neither family influence nor on-hook are shown.
            // The others wait for their own appear paths.
            if (person.tag_Show && !person.tag_BelongFamilyInfluence && !person.tag_BelongOnHook)
            {
                person.objBtn.SetActive(true);
                listDefaultIsShow.Add(person);
            }
        }
    }

    void ShowPersonMsg(Appointment_Person person)
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        curPerson = person;
        imgHead.sprite = person.spHead;
        txName.text = person.name;
        txMeetWords.text = person.meetWords;
        txAssociateCost.text = person.AssociateCost.ToString("N0");
        objPersonMsg.SetActive(true);
    }

    /// <summary>
    /// 约会：花钱增加好感，好感满100结婚（获得婚后金钱、健康、声望，此后每年生效）
    /// </summary>
    public void Associate()
    {
        Player m_Player = GameDataController._instance.m_Player;
        // Only one partner is allowed at a time. A married player is refused before any money is
        // spent.
        if (m_Player.fere != null)
        {
            GameHintController._instance.ShowError(LanguageController.GetText("tx_code_HaveFere"));
            return;
        }
        // The discount is a percentage. Example: a cost of 1,000,000 with discountForAssociate 20
        // gives 1,000,000 × 0.8 = 800,000, truncated toward zero.
        long cost = (long)(curPerson.AssociateCost * (1 - m_Player.discountForAssociate / 100d));
        if (m_Player.money < cost)
        {
            GameHintController._instance.ShowNotEnough();
            return;
        }
        GameSoundController._instance.PlayOnClickButtonSound();
        // The money is spent before affection is rolled, so a refused date still costs it.
        m_Player.money -= cost;
        // Random.Range with ints excludes its upper bound, so the +1 makes goodFeeling_Max
        // reachable.
        curPerson.curGoodFeeling += UnityEngine.Random.Range(curPerson.goodFeeling_Min, curPerson.goodFeeling_Max + 1);
        if (curPerson.curGoodFeeling < 100)
        {
            GameHintController._instance.ShowError(curPerson.rejectionWords);
            return;
        }
        //结婚
        curPerson.curGoodFeeling = 100;
        m_Player.fere = curPerson;
        m_Player.marriredTime++;
        m_Player.addPlayerRecord(string.Format(LanguageController.GetText("tx_code_MarryRecord"), GameDataController.year, curPerson.name));
        curPerson.Marry();
        objPersonMsg.SetActive(false);
        GameHintController._instance.ShowError(curPerson.afterMarriageWords);
    }

    public void ClosePersonMsg()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        objPersonMsg.SetActive(false);
    }

    /// <summary>
    /// 一局结束：隐藏所有伴侣，本局移出翻牌池的伴侣放回翻牌池
    /// </summary>
    public void ResetData()
    {
        // Partners with rollWeight -1 are never put in the roll pool, and the Contains test stops
        // a partner being added twice.
        foreach (Appointment_Person person in listDefaultIsShow)
        {
            if (person.rollWeight != -1 && !GameDataController.Appointment_FactRollPersons_Datas.Contains(person))
            {
                GameDataController.Appointment_FactRollPersons_Datas.Add(person);
            }
        }
        listDefaultIsShow.Clear();
        //伴侣和好感清空
        Player m_Player = GameDataController._instance.m_Player;
        if (m_Player.fere != null)
        {
            // Divorce removes the yearly marriage effects before the partner is cleared.
            m_Player.fere.Divorce();
            m_Player.fere = null;
        }
        foreach (Appointment_Person person in GameDataController.Appointment_Persons_Datas.Values)
        {
            person.objBtn.SetActive(false);
            person.curGoodFeeling = 0;
        }
        //三线明星的行业破产计数按局计
        (GameDataController.Appointment_Persons_Datas[2001] as Appointment_Ps_ThreeLineIdol).IndustryBrokeNum = 0;
        objPersonMsg.SetActive(false);
    }
}
