/*
 * Runs the timer of one item. StartCalculating launches a single coroutine that, every 0.1 s of
 * real time, counts down the item's surplusSec, mirrors it into the save data and the progress
 * slider, and pays the item's income into its checkpoint's income and AllIncome when a cycle ends.
 * Without a manager, payment waits for tag_workByHand, which OnHookItem.ClickToGetIncome sets.
 * With a manager, the payment is made and the next cycle starts at once. Reset stops the coroutine
 * and allows StartCalculating to start it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 计算单个挂机项目
/// </summary>
public class OnHookItemCalculator : MonoBehaviour
{
    [HideInInspector]
    public OnHookItem item;

    /// <summary>计算时间的协程</summary>
    public Coroutine cTime;

    double result;
    /// <summary>记录父系存档点的现金</summary>
    double checkPointIncome;
    /// <summary>记录父系存档点总营收</summary>
    double checkPointAllIncome;
    /// <summary>当时间走完以后标记这个项目为手动获得模式</summary>
    [HideInInspector]
    public bool tag_workByHand;
    /// <summary>防止越点越多次迭代器</summary>
    private bool tag_start;

    /// <summary>
    /// 当属于这个项目的存档点被解锁时调用这个方法，开启单个挂机项目的计算
    /// </summary>
    public void StartCalculating()
    {
        // tag_start keeps repeated calls from starting more than one coroutine. Only Reset clears
        // it.
        if (!tag_start)
        {
            tag_start = true;
            cTime = StartCoroutine(CalTime());
        }
    }

    public void Reset()
    {
        if (cTime != null)
        {
            tag_start = false;

            StopCoroutine(cTime);
        }
        cTime = null;
    }

    /// <summary>
    /// 这是计算这个项目钱财和时间的方法，每0.1秒算1次
    /// </summary>
    IEnumerator CalTime()
    {
        while (true)
        {
            // A realtime wait keeps the tick rate independent of Time.timeScale.
            yield return new WaitForSecondsRealtime(0.1f);


            if (item != null)
            {
                if (GameDataController._instance.m_OnHookController.curCheckPoint == null)
                {
                    yield return null;
                }

                // The manager flag is read on every tick, so hiring a manager switches the mode at
                // the next tick.
                if (!item.saveData.tag_hasManager)
                {
                    WorkByHand();
                }
                else
                {
                    WordByManager();
                }
            }
        }
    }

    /// <summary>
    /// 如果这个时段没有经理，就用手工获得的模式去检验
    /// </summary>
    private void WorkByHand()
    {
        if (GameDataController._instance.m_OnHookController.curCheckPoint == null)
        {
            return;
        }
        // Subtracting 0.1 can leave a small negative value once, which the next tick clamps to 0.
        // For example, 0.05 becomes -0.05 and then 0.
        if (item.surplusSec > 0)
        {
            item.surplusSec = item.surplusSec - 0.1f;
        }
        else
        {
            item.surplusSec = 0;
        }

        //如果时间分段改变
        if (item.tag_timeReductionChange)
        {
            // The remaining fraction is kept when the cycle length changes. For example, 4 s left
            // of a 10 s cycle becomes 2 s of a new 5 s cycle.
            item.tag_timeReductionChange = false;
            float temp_ratio = (item.surplusSec / item.formerCountDown);
            item.surplusSec = item.GetCountDown() * temp_ratio;
        }

        item.saveData.surplusSec = item.surplusSec;

        // On the shortest cycles the bar is held full instead of showing progress.
        if (!item.tag_hasBeenSmallestTime)
        {
            item.sdProgress.maxValue = item.GetCountDown();
            item.sdProgress.value = item.GetCountDown() - item.surplusSec;
        }
        else
        {
            item.sdProgress.maxValue = 0.1f;
            item.sdProgress.value = 0.1f;
        }

        // The collect button appears once when the time is up and no click is pending. A click
        // made earlier leaves tag_workByHand set, so the next branch pays without showing the
        // button.
        if ((item.surplusSec <= 0) && !item.btn_incomeByHand.gameObject.activeSelf && !tag_workByHand)
        {
            item.btn_incomeByHand.gameObject.SetActive(true);
        }

        if (item.surplusSec <= 0 && tag_workByHand)
        {
            tag_workByHand = false;
            item.btn_incomeByHand.gameObject.SetActive(false);
            // A new full cycle starts before paying. The payout uses the same product as
            // OnHookItem.UpdateIncomeText, and it is added to both the spendable income and
            // AllIncome.
            item.surplusSec = item.GetCountDown();
            checkPointIncome = item.ownCheckPoint.saveData.income;
            checkPointAllIncome = item.ownCheckPoint.saveData.AllIncome;
            double temp_value = item.saveData.income * System.Convert.ToDouble(item.saveData.curLv);
            double temp_addition = GameDataController._instance.m_OnHookController.allExAddition *item.allFamilyAddition * item.saveData.soloAdditionMul * item.timeAddition;

            if (temp_addition != 0)
            {
                temp_value *= temp_addition;
            }

            try
            {
                result = checkPointIncome + temp_value;
                item.ownCheckPoint.saveData.income = result;
            }
            catch (System.Exception)
            {
                Debug.Log("求营收累计值（参与消耗）超出了c# double类型可计算的范围");
            }

            try
            {
                result = checkPointAllIncome + temp_value;
                item.ownCheckPoint.saveData.AllIncome = result;
            }
            catch (System.Exception)
            {
                Debug.Log("求营收累计值总值（不参与消耗）超出了c# double类型可计算的范围");
            }
        }
    }

    /// <summary>
    /// 如果这个时段有经理，就用有经理的模式去执行吧
    /// </summary>
    private void WordByManager()
    {
        if (GameDataController._instance.m_OnHookController.curCheckPoint == null)
        {
            return;
        }

        // With a manager the manual button is never needed, so it is hidden if a cycle ended
        // before the manager was hired.
        if (item.btn_incomeByHand.gameObject.activeSelf)
        {
            item.btn_incomeByHand.gameObject.SetActive(false);
        }

        if (item.surplusSec > 0)
        {
            item.surplusSec = item.surplusSec - 0.1f;
            if (item.surplusSec < 0)
            {
                item.surplusSec = 0;
            }
        }
        else
        {
            item.surplusSec = 0;
        }


        //如果时间分段改变
        if (item.tag_timeReductionChange)
        {
            item.tag_timeReductionChange = false;
            float temp_ratio = (item.surplusSec / item.formerCountDown);
            item.surplusSec = item.GetCountDown() * temp_ratio;
        }

        item.saveData.surplusSec = item.surplusSec;

        if (!item.tag_hasBeenSmallestTime)
        {
            item.sdProgress.maxValue = item.GetCountDown();
            item.sdProgress.value = item.GetCountDown() - item.surplusSec;
        }
        else
        {
            item.sdProgress.maxValue = 0.1f;
            item.sdProgress.value = 0.1f;
        }

        if (item.surplusSec <= 0)
        {
            // Since surplusSec was clamped at 0, no leftover time carries over, and each payout
            // starts a full new cycle.
            item.surplusSec = item.GetCountDown();

            checkPointIncome = item.ownCheckPoint.saveData.income;
            checkPointAllIncome = item.ownCheckPoint.saveData.AllIncome;
            double temp_value = item.saveData.income * System.Convert.ToDouble(item.saveData.curLv);
            double temp_addition = GameDataController._instance.m_OnHookController.allExAddition * item.allFamilyAddition * item.saveData.soloAdditionMul * item.timeAddition;

            if (temp_addition != 0)
            {
                temp_value *= temp_addition;
            }

            try
            {
                result = checkPointIncome + temp_value;
                item.ownCheckPoint.saveData.income = result;
            }
            catch (System.Exception)
            {
                Debug.Log("求营收累计值（参与消耗）超出了c# double类型可计算的范围");
            }

            try
            {
                result = checkPointAllIncome + temp_value;
                item.ownCheckPoint.saveData.AllIncome = result;
            }
            catch (System.Exception)
            {
                Debug.Log("求营收累计值总值（不参与消耗）超出了c# double类型可计算的范围");
            }
        }
    }
}
