/*
 * Holds the state shared by choices and results: owning player, display text, stat changes,
 * special-event id and the delegate that special effects are appended to. Init stores the player
 * and handler, then calls the subclass's SetSpecialEvent, which relies on both. The plain data
 * class below carries default values, with -1 as the "no special event" id.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class DailyEvent_ChoiceAndResult_Base
{
    public delegate void delSpecial();

    public Player m_Player;
    public string name;
    public string txWords;
    public long money;
    public int health;
    public int reputation;
    public int specialEventID;
    public string specialEventWords;

    /// <summary>
    /// A multicast delegate; GetSpecialEvent appends with +=, so each Init call adds the effect
    /// once more.
    /// </summary>
    public delSpecial delSpecialEvent;

    public DailyEvent_SpecialEvent dailyEvent_SpecialEvent;
    public DailyEventController dailyEventController;

    public void Init(Player player, DailyEvent_SpecialEvent dailyEvent_SpecialEvent, DailyEventController dailyEventController)
    {
        m_Player = player;
        this.dailyEvent_SpecialEvent = dailyEvent_SpecialEvent;
        // Runs after m_Player and dailyEvent_SpecialEvent are stored, because subclass
        // implementations read both.
        SetSpecialEvent();
        this.dailyEventController = dailyEventController;
    }

    public abstract void SetSpecialEvent();
}

public class DailyEvent_DefalutDataForChoiceAndResult
{
    public string name = string.Empty;
    public string txWords = string.Empty;
    public long money;
    public int health;
    public int reputation;
    /// <summary>
    /// -1 is the value SetSpecialEvent treats as "no special event".
    /// </summary>
    public int specialEventID = -1;
    public string specialEventWords = string.Empty;
    public int rollRate;
}
