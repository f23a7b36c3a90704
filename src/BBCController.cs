/*
 * Passes each game-level and yearly call on to the ball team, coal mine and filming controllers,
 * which must all be assigned before Init.
 */
using UnityEngine;

/// <summary>
/// BBC机构（球队、煤矿/石油、影视）：把每局与每年的调用转给三个子系统
/// </summary>
public class BBCController : MonoBehaviour
{
    public BBC_BallTeamController m_BallTeamController;
    public BBC_CoalMineController m_CoalMineController;
    public BBC_FilmingController m_FilmingController;

    public void Init(Player m_Player)
    {
        m_BallTeamController.Init(m_Player);
        m_CoalMineController.Init(m_Player);
        m_FilmingController.Init(m_Player);
    }

    //每年收益（在UpdateNextYear之前）
    public void UpdateBBCIncome()
    {
        // Box office totals and film heat incomes are refreshed first, so the filming Income below
        // uses this year's figures.
        m_FilmingController.UpdateTotalBoxOfficeData();
        m_FilmingController.UpdateFilmHeatDataIncomes();
        m_BallTeamController.Income();
        m_CoalMineController.Income();
        m_FilmingController.Income();
    }

    public void UpdateNextYear()
    {
        m_BallTeamController.NextYear();
        m_CoalMineController.NextYear();
        m_FilmingController.NextYear();
    }

    public void ShowObj(bool state)
    {
        m_BallTeamController.ShowObj(state);
        m_CoalMineController.ShowObj(state);
        m_FilmingController.ShowObj(state);
    }

    //BBC资产：球队与矿产
    public long GetTotalMoney()
    {
        // Filming adds nothing to this total; only the team and mine values are summed.
        return m_BallTeamController.GetTotalMoney() + m_CoalMineController.GetTotalMoney();
    }

    public void Reset()
    {
        m_BallTeamController.ResetBallTeam();
        m_CoalMineController.ResetCoalMine();
        m_FilmingController.ResetBBCFilming();
    }
}
