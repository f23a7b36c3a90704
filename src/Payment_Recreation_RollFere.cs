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
        GameDataController._instance.nullFereWeight = GameDataController._instance.nullFereOriginalWeight * m_Player.increseRollFereRate;
        allWeight = GameDataController._instance.nullFereWeight;
        foreach (Appointment_Person item in GameDataController.Appointment_FactRollPersons_Datas)
        {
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
        m_Player.increseRollFereRate -= rate / 100f;
        float useRate = m_Player.increseRollFereRate;
        if (useRate < 0f)
        {
            useRate = 0f;
        }
        GameDataController._instance.nullFereWeight = GameDataController._instance.nullFereOriginalWeight * useRate;
        allWeight += GameDataController._instance.nullFereWeight;
    }

    public void ResetRoundNum()
    {
        roundNum = 0;
    }
}
