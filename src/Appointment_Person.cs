/*
 * Base data and behaviour for one partner. Marry applies the marriage bonuses at once and
 * subscribes them to UIController.AppointmentSpecialEventForEveryYear, and Divorce removes that
 * subscription. The two calls must be paired, or the bonuses keep repeating each year. Subclasses
 * extend both and call Appear when their own condition holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 伴侣（Appointment_Person_data 表一行），具体伴侣是各个 Appointment_Ps_ 子类
/// </summary>
public class Appointment_Person
{
    public int ID;
    public string name;
    public string appearWords;//出现条件
    public bool tag_Show;//默认出现

    public string afterMarriagePropertyWords;//婚后属性描述
    public string rejectionWords;//拒绝话语
    public string afterMarriageWords;//婚后话语
    public long AssociateCost;//交往花费
    public int goodFeeling_Min;
    public int goodFeeling_Max;
    public int curGoodFeeling;//当前好感度

    public long afterMarriage_Money;
    public int afterMarriage_Health;
    public int afterMarriage_Reputation;

    public string strHeadSpritePath;
    public Sprite spHead;//头像

    /// <summary>
    /// AppointmentController.ResetData never returns a partner with -1 to the roll pool.
    /// </summary>
    public float rollWeight;//随机权重（-1不参与随机）
    public bool tag_BelongFamilyInfluence;//家族势力伴侣
    public bool tag_BelongOnHook;//挂机伴侣
    public bool tag_belongHeirloom;//传家宝伴侣

    public string meetWords;//相遇话语
    public List<int> listCharacterNum = new List<int>();//性格特征

    public string onHookLockWord;
    public string onHookUnlockWord;

    public GameObject objBtn;//伴侣按钮

    /// <summary>
    /// 离婚
    /// </summary>
    public virtual void Divorce()
    {
        UIController.AppointmentSpecialEventForEveryYear -= AfterMarriageEveryYear;
    }

    /// <summary>
    /// 结婚：婚后属性立即生效，此后每年生效
    /// </summary>
    public virtual void Marry()
    {
        AfterMarriageEveryYear();
        UIController.AppointmentSpecialEventForEveryYear += AfterMarriageEveryYear;
    }

    /// <summary>
    /// Adds money and applies health and reputation through the player's change methods. Negative
    /// table values lower them.
    /// </summary>
    void AfterMarriageEveryYear()
    {
        Player player = GameDataController._instance.m_Player;
        player.money += afterMarriage_Money;
        player.ChangeHealth(afterMarriage_Health);
        player.ChangeReputation(afterMarriage_Reputation);
    }

    /// <summary>
    /// 隐藏伴侣出现：显示按钮，移出翻牌池，提示（每局一次）
    /// </summary>
    protected void Appear()
    {
        AppointmentController appointmentController = GameDataController._instance.m_AppointmentController;
        // A partner already shown this game returns here, so it appears at most once per game.
        if (appointmentController.listDefaultIsShow.Contains(this))
        {
            return;
        }
        objBtn.SetActive(true);
        // The weight is subtracted only when the partner really left the pool, so it is never
        // subtracted twice.
        if (GameDataController.Appointment_FactRollPersons_Datas.Remove(this))
        {
            GameDataController._instance.m_UIController.payment_Recreation_RollFere.allWeight -= rollWeight;
        }
        appointmentController.listDefaultIsShow.Add(this);
        GameHintController._instance.ShowAppointmentHidePersonEventHint(string.Format(LanguageController.GetText("tx_code_HidePersonAppear"), name));
    }
}
