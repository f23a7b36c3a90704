/*
 * Runs two coroutines once per second. One stamps the current time into the saved
 * onHookFormerTime. The other decrements the multiplier and ad-income timers and saves both
 * remaining values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class OnHookOfflineCalculator : MonoBehaviour
{
    [HideInInspector]
    public OnHookController m_OnHookController;

    public Coroutine cTime;
    public Coroutine cIncome;
    bool tag_start = false;
    public void StartCalculating()
    {
        // The flag makes repeated calls start the coroutines only once.
        if (!tag_start)
        {
            tag_start = true;
            cTime = StartCoroutine(RecordTime());

            cIncome = StartCoroutine(RecordIncome());
        }
    }
    private IEnumerator RecordTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            DateTime tNow = System.DateTime.Now;
            LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
            // DateTime.Parse throws if the stored string is not a valid date, which would end this
            // coroutine.
            DateTime tFormer = DateTime.Parse(ls.onHookFormerTime);
            int compare = DateTime.Compare(tNow, tFormer);
            // The stamp only moves forward: it is saved only when now is later than the stored
            // time.
            if(compare >= 1)
            {
                tFormer = tNow;
                ls.onHookFormerTime = tFormer.ToString();
                PlayerPrfsTools.Instance.SaveUserData(ls);
            }
        }
    }
    private IEnumerator RecordIncome()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
            // MulTimeSurplus's setter keeps this decrement from going below zero.
            GameDataController._instance.m_OnHookController.m_OnHookMulTime.MulTimeSurplus--;
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.TimeSurplus--;
            ls.onHookMulTimeSurplus = GameDataController._instance.m_OnHookController.m_OnHookMulTime.MulTimeSurplus;
            ls.onHookADIncomeTimeSurplus = GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.TimeSurplus;
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData(ls);
        }
    }
}
