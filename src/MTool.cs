/*
 * Tracks how long the app stays paused and, on resume, charges that time against the on-hook
 * timers held by GameDataController. Away seconds accumulate in time_outside, and tag_outside
 * marks that an away period is pending. Short absences are deducted directly from the multiplier
 * time, while longer ones on the main screen are handed to the offline income.
 */
using UnityEngine;

public class MTool : MonoBehaviour
{

    int gameHTtime;
    int startHTtime;

    /// <summary>
    /// 计算游戏暂停时间，暂停后返回，计算挂机、秒赚
    /// </summary>
    public void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            // Whole seconds since startup; the resume branch subtracts this to get the away time.
            startHTtime = (int)Time.realtimeSinceStartup;
        }
        else
        {
            if (!GameDataController.tag_enterGame) return;

            gameHTtime = (int)Time.realtimeSinceStartup - startHTtime;
            GameDataController.tag_outside = true;
            // Accumulates: a total not cleared by an earlier resume stays in time_outside and is
            // deducted below along with the new seconds.
            GameDataController.time_outside += gameHTtime;
               
            // 刷新倍数剩余时间
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.TimeSurplus -= GameDataController.time_outside;
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.SetUI();
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.UpdateUI();

            // While the guide shows, the controller is not initialised or an announcement is up,
            // the away time is dropped after the income-timer deduction above.
            if (GameDataController._instance.m_OnHookController.tag_showGuid || !GameDataController._instance.m_OnHookController.tag_init || GameDataController.tag_hasAnounce)
            {
                GameDataController.tag_outside = false;
                GameDataController.time_outside = 0;
                return;
            }

            if (GameDataController.time_outside < GameDataController.time_outsideLowest)
            {
                // 剩余时间直接减去
                GameDataController._instance.m_OnHookController.m_OnHookMulTime.MulTimeSurplus -= GameDataController.time_outside;
                GameDataController._instance.m_OnHookController.m_OnHookMulTime.UpdateUI();
                GameDataController.tag_outside = false;
                GameDataController.time_outside = 0;
            }
            else
            {
                // On this path time_outside and tag_outside are left set; GetOfflineIncomeForPause
                // receives the whole total, and off the main screen nothing more happens.
                if (GameDataController.tag_onMain)
                {
                    GameDataController._instance.m_OnHookController.m_OnHookOfflineIncome.GetOfflineIncomeForPause(GameDataController.time_outside);
                }
            }
        }
    }
}
