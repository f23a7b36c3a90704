using UnityEngine;

/// <summary>
/// 竞技足球彩票。参数来自基础表（gamblingN/P/Rate/WinP），天赋与传家宝加成在Player.gamblingRate
/// </summary>
public class Payment_Recreation_Gambling : MonoBehaviour
{
    //本局下注次数
    [HideInInspector]
    public int roundNum = 0;
    //当前胜率
    [HideInInspector]
    public double winP = 0;

    private Player m_Player;

    //每局开始时调用
    public void SetData()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        winP = GameDataController._instance.gamblingWinP + m_Player.gamblingRate;
    }

    public void ResetRoundNum()
    {
        roundNum = 0;
    }
}
