/*
 * Each time the panel is enabled, it rolls a comparison type by weight and turns the player's
 * standing in it into a rank from 1 to 100 and a count of passed lines from 0 to 5. Money,
 * reputation and health are checked against five thresholds from the game data, and the rank is
 * interpolated inside the band the value falls in. House and car use the best-ranked owned item
 * and read a ranking-table column chosen from GameDataController.year. The count goes to the
 * trigger-event component and sets the point-run component's outside-85 flag. Init must run first
 * so that m_Player is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 同学会：每次打开时按权重抽一个比较类型，按玩家在该项上的数值算出名次。
/// 总资产/声望/健康用五条等高线A-E（基础表1012-1026）：越过几条线就经历几次缩圈，
/// 名次段与称号段一致：线A以下86-100，A-B 66-85，B-C 46-65，C-D 26-45，D-E 6-25，E以上1-5。
/// 房子/座驾用排名表：按最好一套（ranking最小）的ranking行在当年（30..90）列取名次，没有则100名。
/// </summary>
public class ClassmatesReunionController : MonoBehaviour
{
    public Player m_Player;
    public ClassmatesReunionPointRun m_ClassmatesReunionPointRun;
    public ClassmatesReunionTriggerEvent m_ClassmatesReunionTriggerEvent;

    [HideInInspector] public ClassmatesReunionTypeData curType;
    [HideInInspector] public int curRanking;
    [HideInInspector] public string curBestCarName = string.Empty;
    [HideInInspector] public string curBestHouseName = string.Empty;

    /// <summary>
    /// Recomputed on every enable, either from the contour lines or from the table rank, and 0
    /// whenever the rank is worse than 85.
    /// </summary>
    private int allDescaleTimes;
    /// <summary>
    /// Stays null for house, car and any other type, and GetContourLineValue uses that null to
    /// choose the name branch.
    /// </summary>
    private float[] contourLines;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        curBestCarName = string.Empty;
        curBestHouseName = string.Empty;
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        curType = RollType();
        // Cleared so that a house or car roll does not keep thresholds left over from an earlier
        // money, reputation or health roll.
        contourLines = null;
        switch (curType.sort)
        {
            case ClassmatesReunionSort.TotalMoney:
                contourLines = new float[] { GameDataController._instance.classmatesParamForTotalMoney_A, GameDataController._instance.classmatesParamForTotalMoney_B, GameDataController._instance.classmatesParamForTotalMoney_C, GameDataController._instance.classmatesParamForTotalMoney_D, GameDataController._instance.classmatesParamForTotalMoney_E };
                SetRankingByContourLine(m_Player.GetTotalMoney());
                break;
            case ClassmatesReunionSort.Reputation:
                contourLines = new float[] { GameDataController._instance.classmatesParamForReputation_A, GameDataController._instance.classmatesParamForReputation_B, GameDataController._instance.classmatesParamForReputation_C, GameDataController._instance.classmatesParamForReputation_D, GameDataController._instance.classmatesParamForReputation_E };
                SetRankingByContourLine(m_Player.GetReputation());
                break;
            case ClassmatesReunionSort.Health:
                contourLines = new float[] { GameDataController._instance.classmatesParamForHealth_A, GameDataController._instance.classmatesParamForHealth_B, GameDataController._instance.classmatesParamForHealth_C, GameDataController._instance.classmatesParamForHealth_D, GameDataController._instance.classmatesParamForHealth_E };
                SetRankingByContourLine(m_Player.GetHealth());
                break;
            case ClassmatesReunionSort.House:
                curRanking = GetRankingByTable(m_Player.knapsackController.dic_DwellingHouse, GameDataController.ClassmatesReunion_HouseRanking_Datas, true);
                allDescaleTimes = GetDescaleTimesByRanking(curRanking);
                break;
            case ClassmatesReunionSort.Car:
                curRanking = GetRankingByTable(m_Player.knapsackController.dic_Car, GameDataController.ClassmatesReunion_CarRanking_Datas, false);
                allDescaleTimes = GetDescaleTimesByRanking(curRanking);
                break;
            default:
                curRanking = 100;
                allDescaleTimes = 0;
                break;
        }

        // This assignment comes after the switch, so every branch, the default included, hands its
        // count to the trigger component.
        m_ClassmatesReunionTriggerEvent.allDescaleTimes = allDescaleTimes;
        //85名以后没有缩圈，只往圈里走一段
        m_ClassmatesReunionPointRun.tag_outOf85 = allDescaleTimes == 0;
    }

    /// <summary>
    /// Weighted pick: with weights 3 and 1, allWeight is 4; a roll of 0 to 2 picks the first, and a
    /// roll of 3 becomes 0 after subtracting 3 and picks the second. The final return is reached
    /// when no weight exceeds what is left of the roll, for example when every weight is 0.
    /// </summary>
    ClassmatesReunionTypeData RollType()
    {
        int allWeight = 0;
        foreach (ClassmatesReunionTypeData item in GameDataController.ClassmatesReunion_TypeRate_Data)
        {
            allWeight += item.weight;
        }
        int roll = Random.Range(0, allWeight);
        foreach (ClassmatesReunionTypeData item in GameDataController.ClassmatesReunion_TypeRate_Data)
        {
            if (roll < item.weight)
            {
                return item;
            }
            roll -= item.weight;
        }
        return GameDataController.ClassmatesReunion_TypeRate_Data[0];
    }

    /// <summary>
    /// 越过的等高线数就是缩圈次数，名次在所在段内按数值线性插值
    /// </summary>
    void SetRankingByContourLine(float value)
    {
        //名次段：[段号] = {最差名次, 最好名次}
        int[,] bands = { { 100, 86 }, { 85, 66 }, { 65, 46 }, { 45, 26 }, { 25, 6 }, { 5, 1 } };

        // Counts consecutive thresholds from A that the value meets and stops at the first one it
        // misses, so the lines must be in ascending order.
        int passed = 0;
        while (passed < 5 && value >= contourLines[passed])
        {
            passed++;
        }
        allDescaleTimes = passed;

        float t;
        if (passed == 0)
        {
            // Below line A the band runs from 0 up to A, so a value of 0 gives rank 100 and a
            // value just under A gives about 86; a non-positive A gives rank 100.
            t = contourLines[0] <= 0 ? 0f : Mathf.Clamp01(value / contourLines[0]);
        }
        else if (passed == 5)
        {
            // Above line E the span is E itself, at least 1: with E=1000, a value of 1500 gives
            // t=0.5 and rank round(Lerp(5,1,0.5))=3, and a value of 2000 or more gives rank 1.
            t = Mathf.Clamp01((value - contourLines[4]) / Mathf.Max(contourLines[4], 1f));
        }
        else
        {
            // Between two lines, t is the share of the gap covered, and a gap floor of 1 avoids
            // dividing by zero: with B=100, C=200 and a value of 150, t=0.5 and the rank is
            // RoundToInt(55.5)=56.
            t = Mathf.Clamp01((value - contourLines[passed - 1]) / Mathf.Max(contourLines[passed] - contourLines[passed - 1], 1f));
        }
        curRanking = Mathf.RoundToInt(Mathf.Lerp(bands[passed, 0], bands[passed, 1], t));
    }

    int GetRankingByTable(Dictionary<int, List<IKnapsack_Payment>> dicOwn, Dictionary<int, List<int>> dicRanking, bool isHouse)
    {
        // int.MaxValue marks that nothing was found; a smaller ranking row means a better item.
        int bestRow = int.MaxValue;
        string bestName = string.Empty;
        foreach (var item in dicOwn)
        {
            // Empty lists are skipped so that only items actually held count; the first held
            // instance supplies the name shown.
            if (item.Value.Count == 0)
            {
                continue;
            }
            int row = GetPaymentRanking(item.Key, isHouse);
            // A row of 0 means the ID has no payment entry, so such items are ignored.
            if (row > 0 && row < bestRow)
            {
                bestRow = row;
                bestName = item.Value[0].name;
            }
        }
        if (isHouse)
        {
            curBestHouseName = bestName;
        }
        else
        {
            curBestCarName = bestName;
        }

        //同学会在30..90岁，取不超过当前年龄的那一列
        int key = Mathf.Clamp(GameDataController.year / 10 * 10, 30, 90);
        // Returns 100 when nothing is owned, the column is missing, or the row is beyond the
        // column length; year 47 gives key 40, year 25 clamps to 30 and year 95 to 90.
        if (bestRow == int.MaxValue || !dicRanking.ContainsKey(key) || bestRow > dicRanking[key].Count)
        {
            return 100;
        }
        // Rows are 1-based, hence bestRow - 1, and the table value is clamped into 1..100.
        return Mathf.Clamp(dicRanking[key][bestRow - 1], 1, 100);
    }

    /// <summary>
    /// Linear search in which the first matching ID wins; 0 means the ID was not found.
    /// </summary>
    int GetPaymentRanking(int ID, bool isHouse)
    {
        if (isHouse)
        {
            foreach (Payment_DwellingHouse_Data data in GameDataController.Payment_DwellingHouse_Datas)
            {
                if (data.ID == ID)
                {
                    return data.ranking;
                }
            }
        }
        else
        {
            foreach (Payment_Car_Data data in GameDataController.Payment_Car_Datas)
            {
                if (data.ID == ID)
                {
                    return data.ranking;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Maps a table rank back to the same bands the contour lines use: 70 gives 1, 5 gives 5 and
    /// 100 gives 0.
    /// </summary>
    int GetDescaleTimesByRanking(int ranking)
    {
        if (ranking > 85) return 0;
        if (ranking > 65) return 1;
        if (ranking > 45) return 2;
        if (ranking > 25) return 3;
        if (ranking > 5) return 4;
        return 5;
    }

    public int GetAllDescaleTimes()
    {
        return allDescaleTimes;
    }

    /// <summary>
    /// 当前圈对应的等高线数值；房子/座驾显示最好的那一项
    /// </summary>
    public string GetContourLineValue()
    {
        if (contourLines == null)
        {
            if (curType.sort == ClassmatesReunionSort.House)
            {
                return curBestHouseName;
            }
            if (curType.sort == ClassmatesReunionSort.Car)
            {
                return curBestCarName;
            }
            return string.Empty;
        }
        // The trigger component's current step picks which threshold to show, capped at index 4
        // because there are only five lines; the float is truncated to long and formatted with
        // group separators.
        int index = Mathf.Min(m_ClassmatesReunionTriggerEvent.curDescaleTime, 4);
        return ((long)contourLines[index]).ToString("N0");
    }

    public void Close()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
        GameHintController._instance.ShowHintText();
    }
}
