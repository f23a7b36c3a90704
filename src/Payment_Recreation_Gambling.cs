/*
 * Handles an escalating bet. SetData fixes the win percentage for the game, and GetCost grows the
 * stake with each bet made this game. Gambling charges the stake, draws the result and pays out.
 * ResetRoundNum must be called to bring the stake back to its base.
 */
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

    //本次下注金额：基数N × 系数P^本局已下注次数
    public long GetCost()
    {
        // Example: with N 1000 and P 2, after 3 bets this game the next stake is 8000. Mathf.Pow
        // works in float, so large stakes lose precision before the conversion.
        return System.Convert.ToInt64(GameDataController._instance.gamblingN * Mathf.Pow(GameDataController._instance.gamblingP, roundNum));
    }

    /// <summary>
    /// 下注按钮：钱不够则提示；否则扣注金，按胜率开奖，赢了拿回双倍注金（再加基础表的彩票加成%）
    /// </summary>
    public void Gambling()
    {
        long cost = GetCost();
        if (m_Player.money < cost)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            GameHintController._instance.ShowNotEnough();
            return;
        }
        m_Player.money -= cost;
        // Counted before the draw, so every bet, won or lost, raises the next stake and the saved
        // obsessedGambling tally.
        roundNum++;
        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        playData.obsessedGambling++;
        PlayerPrfsTools.Instance.SaveUserData(playData);
        string msg;
        // The integer Range excludes 100, so winP 30 wins on 30 of the 100 possible values. A winP
        // of 100 or more always wins, and 0 or less never does.
        bool isWin = UnityEngine.Random.Range(0, 100) < winP;
        if (isWin)
        {
            // Example: a stake of 1000 with gamblingRate 10 returns 2200. gamblingMoney tracks net
            // gain, so it grows by 1200.
            long win = System.Convert.ToInt64(cost * 2 * (100 + GameDataController._instance.gamblingRate) / 100d);
            m_Player.money += win;
            m_Player.gamblingMoney += win - cost;
            msg = string.Format(LanguageController.GetText("tx_code_gamblingWin"), win.ToString("N0"));
            GameSoundController._instance.PlayAddMoneySound();
        }
        else
        {
            m_Player.gamblingMoney -= cost;
            msg = string.Format(LanguageController.GetText("tx_code_gamblingLose"), cost.ToString("N0"));
            GameSoundController._instance.PlayCostMoneySound();
        }
        m_Player.SetYearCount();
        GameHintController._instance.ShowOtherInformEventHint(msg, isWin);
        GameHintController._instance.ShowHintText();
    }

    public void ResetRoundNum()
    {
        roundNum = 0;
    }
}
