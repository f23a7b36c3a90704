/*
 * Draws a random partner by weight. SetData builds allWeight from the empty-card weight plus every
 * eligible partner. RollFere picks a point within that total, and ReaddNullFereWeight adjusts the
 * empty-card share while keeping allWeight in step. A drawn partner is removed from the pool and
 * its weight subtracted, so allWeight must always equal the empty weight plus the remaining
 * eligible weights.
 */
using UnityEngine;

/// <summary>
/// 翻牌（随机遇到伴侣）。allWeight为所有可翻伴侣权重加上“空牌”权重nullFereWeight
/// </summary>
public class Payment_Recreation_RollFere : MonoBehaviour
{
    [HideInInspector]
    public float allWeight = 0;
    //本局翻牌次数
    [HideInInspector]
    public int roundNum = 0;

    private Player m_Player;

    //每局开始时调用（传家宝倍率已在此之前写入Player.increseRollFereRate）
    public void SetData()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // The empty weight is rescaled from the original value each game, not from last game's
        // value.
        GameDataController._instance.nullFereWeight = GameDataController._instance.nullFereOriginalWeight * m_Player.increseRollFereRate;
        allWeight = GameDataController._instance.nullFereWeight;
        foreach (Appointment_Person item in GameDataController.Appointment_FactRollPersons_Datas)
        {
            if (item.tag_BelongFamilyInfluence || item.tag_BelongOnHook) continue;//家族势力、挂机专属且未解锁的不翻
            allWeight += item.rollWeight;
        }
    }

    /// <summary>
    /// 按百分比调整空牌权重：正数降低空牌概率（买车买房），负数恢复（出售）。
    /// 与天赋、传家宝的IncreseRollFereRate同样先移出旧权重再加回新权重
    /// </summary>
    public void ReaddNullFereWeight(float rate)
    {
        allWeight -= GameDataController._instance.nullFereWeight;
        // The multiplier itself may fall below zero; only the weight derived from it is floored,
        // so a later negative rate restores from the true running value. Example: original 100,
        // multiplier 1 and rate 5 give multiplier 0.95 and empty weight 95, which lowers allWeight
        // by 5.
        m_Player.increseRollFereRate -= rate / 100f;
        float useRate = m_Player.increseRollFereRate;
        if (useRate < 0f)
        {
            useRate = 0f;
        }
        GameDataController._instance.nullFereWeight = GameDataController._instance.nullFereOriginalWeight * useRate;
        allWeight += GameDataController._instance.nullFereWeight;
    }

    //本次翻牌花费：约会基数N × 系数P^本局已翻牌次数
    public long GetCost()
    {
        // Grows with each roll made this game until ResetRoundNum is called.
        return System.Convert.ToInt64(GameDataController._instance.appointN * Mathf.Pow(GameDataController._instance.appointP, roundNum));
    }

    /// <summary>
    /// 翻牌按钮：钱不够则提示；否则按权重翻一张，翻到伴侣则显示其按钮并移出翻牌池，翻到空牌则落空
    /// </summary>
    public void RollFere()
    {
        long cost = GetCost();
        if (m_Player.money < cost)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            GameHintController._instance.ShowNotEnough();
            return;
        }
        GameSoundController._instance.PlayCostMoneySound();
        m_Player.money -= cost;
        m_Player.SetYearCount();
        roundNum++;
        // The loop walks the eligible partners, subtracting each weight in turn; anything left
        // past them lands in the empty share. Example: A 30, B 20, empty 50 and rand 65 leave 35
        // after A and 15 after B, so no partner is drawn.
        float rand = UnityEngine.Random.Range(0f, allWeight);
        Appointment_Person target = null;
        foreach (Appointment_Person item in GameDataController.Appointment_FactRollPersons_Datas)
        {
            // Same filter as SetData, so the walk covers exactly the weights summed there.
            if (item.tag_BelongFamilyInfluence || item.tag_BelongOnHook) continue;
            if (rand < item.rollWeight)
            {
                target = item;
                break;
            }
            rand -= item.rollWeight;
        }
        if (target == null)
        {
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_rollFereNull"), false);
        }
        else
        {
            target.objBtn.SetActive(true);
            // Removing the drawn partner and subtracting its weight keeps allWeight matching the
            // pool, so that partner cannot be drawn again.
            GameDataController.Appointment_FactRollPersons_Datas.Remove(target);
            allWeight -= target.rollWeight;
            GameDataController._instance.m_AppointmentController.listDefaultIsShow.Add(target);
            GameHintController._instance.ShowOtherInformEventHint(string.Format(LanguageController.GetText("tx_code_rollFereMeet"), target.name, target.meetWords));
        }
        GameHintController._instance.ShowHintText();
    }

    public void ResetRoundNum()
    {
        roundNum = 0;
    }
}
