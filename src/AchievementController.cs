/*
 * Records achievement progress in the saved player data and shows a hint the first time an
 * achievement is earned. Each public check reads PlayerPrfsTools.PlayData, tests its condition,
 * raises one counter through AddCount and writes the data back with Save. Most checks also test a
 * per-game flag on GameProcessData and clear it when they fire, so they count at most once per
 * game until that flag is set again. Checks with no such flag count on every qualifying call.
 * AddCount and FamousFamily decide when a hint appears, and ShowAchievementHint decides where.
 */
using System.Collections.Generic;

/// <summary>
/// 成就计数：写入存档PlayerPrfsTools.PlayData，首次达成时提示。
/// 各计数对应AchievementShow.GetAchievementState中的成就ID；每局只计一次的用GameProcessData的标记
/// </summary>
public class AchievementController
{
    #region 单例Begin
    /// <summary>
    /// The Instance getter creates this on first access, and the private constructor leaves that
    /// getter as the only way to get one.
    /// </summary>
    static AchievementController instance;

    private AchievementController() { }

    public static AchievementController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AchievementController();
            }
            return instance;
        }
    }
    #endregion

    /// <summary>
    /// One hundred million, the total-asset bar shared by several checks. A total exactly equal to
    /// it passes, because the checks reject only smaller values.
    /// </summary>
    const long HundredMillion = 100000000;

    //1003 住院
    public void GotoHospital()
    {
        // The flag is cleared before counting, so a second call in the same game returns here. The
        // counter therefore rises by at most one per game.
        if (!GameProcessData.Instance.blgoToHospitalTimes)
        {
            return;
        }
        GameProcessData.Instance.blgoToHospitalTimes = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        // AddCount takes the field by ref, so the increment lands in ls, which Save then writes.
        AddCount(ref ls.heartBoom, 1003);
        Save(ls);
    }

    //1002 创立公司
    public void CreateIndustry()
    {
        if (!GameProcessData.Instance.blcreateIndustryTimes)
        {
            return;
        }
        GameProcessData.Instance.blcreateIndustryTimes = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.entrepreneur, 1002);
        Save(ls);
    }

    //1001 退休时总资产过亿
    public void OneMillion(long totalMoney)
    {
        // Example: 99,999,999 is rejected and 100,000,000 counts. Once it has counted, the cleared
        // flag blocks later calls for the rest of the game.
        if (!GameProcessData.Instance.blOneMillion || totalMoney < HundredMillion)
        {
            return;
        }
        GameProcessData.Instance.blOneMillion = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.oneHundredMillion, 1001);
        Save(ls);
    }

    //1005 名声显赫
    public void Renowned(int reputation)
    {
        // Reputation must be at least 1000, so 999 returns here.
        if (!GameProcessData.Instance.blRenowned || reputation < 1000)
        {
            return;
        }
        GameProcessData.Instance.blRenowned = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.renowned, 1005);
        Save(ls);
    }

    //1006 臭名昭著
    public void Infamy(int reputation)
    {
        // This mirrors Renowned: reputation must be -1000 or lower, so -999 returns here.
        if (!GameProcessData.Instance.blinfamy || reputation > -1000)
        {
            return;
        }
        GameProcessData.Instance.blinfamy = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.infamy, 1006);
        Save(ls);
    }

    //1008 年少有为：30岁前总资产过亿
    public void YoungAndPromising(int year, long totalMoney)
    {
        // All three must hold: the flag is still set, year is at most 30, and total money is at
        // least a hundred million. Year 31 fails whatever the amount.
        if (!GameProcessData.Instance.blyoungAndPromising || year > 30 || totalMoney < HundredMillion)
        {
            return;
        }
        GameProcessData.Instance.blyoungAndPromising = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.youngAndPromising, 1008);
        Save(ls);
    }

    //1009 大器晚成：本局60岁后才总资产过亿
    public void BeFamousLateInLife(int year, long totalMoney)
    {
        // The YoungAndPromising flag must also still be set, so a game that has already counted
        // YoungAndPromising never counts this one.
        if (!GameProcessData.Instance.blbeFamousLateInLife || !GameProcessData.Instance.blyoungAndPromising)
        {
            return;
        }
        if (totalMoney < HundredMillion)
        {
            return;
        }
        // The flag is cleared at the first call that reaches a hundred million, before the age
        // test, so that first call alone decides. Reaching the amount at 59 ends the chance for
        // this game.
        GameProcessData.Instance.blbeFamousLateInLife = false;
        if (year < 60)
        {
            return;
        }
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.matureSlowly, 1009);
        Save(ls);
    }

    //1012 名门望族：历局退休资产累计
    public void FamousFamily(long totalMoney)
    {
        // Zero and negative totals are skipped, so the running sum never goes down.
        if (totalMoney <= 0)
        {
            return;
        }
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        // This bar is cumulative across games. It is compared before and after adding, so the hint
        // fires only on the call that crosses it.
        long standard = 100000000000;
        // Example: a stored 90,000,000,000 plus 20,000,000,000 gives 110,000,000,000. before is
        // false and the new sum passes, so the hint shows. Later calls start with before true and
        // stay silent.
        bool before = ls.famousFamily >= standard;
        ls.famousFamily += totalMoney;
        if (!before && ls.famousFamily >= standard)
        {
            ShowAchievementHint(1012);
        }
        Save(ls);
    }

    //1013 煤老板
    public void CoalBoss()
    {
        if (!GameProcessData.Instance.blcoalBoss)
        {
            return;
        }
        GameProcessData.Instance.blcoalBoss = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.coalBoss, 1013);
        Save(ls);
    }

    //1014 孤独终老：一生未婚
    public void DieAlone(int marriredTime, long totalMoney)
    {
        // There is no per-game flag here, so every call with zero marriages adds one. The hint
        // still shows only when the count first becomes 1.
        if (marriredTime != 0)
        {
            return;
        }
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.dieAlone, 1014);
        Save(ls);
    }

    //1015 单身贵族：未婚且总资产过亿
    public void SingleNoble(int marriredTime, long totalMoney)
    {
        // This is the same as DieAlone, except the total must also reach a hundred million.
        if (marriredTime != 0 || totalMoney < HundredMillion)
        {
            return;
        }
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.singleNoble, 1015);
        Save(ls);
    }

    //1016 花心：结婚三次以上
    public void Disloyal(int marriredTime)
    {
        // Three or more marriages count; two returns here.
        if (!GameProcessData.Instance.bldisloyal || marriredTime < 3)
        {
            return;
        }
        GameProcessData.Instance.bldisloyal = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.disloyal, 1016);
        Save(ls);
    }

    //1017 白手起家：困难开局且总资产过亿
    public void StarWithNothing(bool tag_starWithNothing, long totalMoney)
    {
        // tag_starWithNothing comes from the caller and must be true, along with the flag and the
        // hundred-million total.
        if (!GameProcessData.Instance.blstarWithNothing || !tag_starWithNothing || totalMoney < HundredMillion)
        {
            return;
        }
        GameProcessData.Instance.blstarWithNothing = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.starWithNothing, 1017);
        Save(ls);
    }

    //1018 玩火
    public void RiskDanger()
    {
        if (!GameProcessData.Instance.blriskDanger)
        {
            return;
        }
        GameProcessData.Instance.blriskDanger = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.riskDanger, 1018);
        Save(ls);
    }

    //1019 经营有方
    public void goodManage()
    {
        if (!GameProcessData.Instance.blgoodManage)
        {
            return;
        }
        GameProcessData.Instance.blgoodManage = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.goodManage, 1019);
        Save(ls);
    }

    //1020-1025 各联赛冠军
    public void LeagueChampion(bool isChampion, string leagueName, LeagueType league_Type)
    {
        // A non-champion result returns before any save data is read.
        if (!isChampion)
        {
            return;
        }
        GameProcessData data = GameProcessData.Instance;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        // Each league has its own per-game flag and counter. Titles in two different leagues in
        // one game both count, while a repeat title in the same league returns early without
        // saving.
        switch (league_Type)
        {
            case LeagueType.CSL:
                if (!data.blChinaChampion) return;
                data.blChinaChampion = false;
                AddCount(ref ls.ChinaChampion, 1020);
                break;
            case LeagueType.EPL:
                if (!data.blPremierChampion) return;
                data.blPremierChampion = false;
                AddCount(ref ls.PremierChampion, 1021);
                break;
            case LeagueType.Seria:
                if (!data.blSerieAChampion) return;
                data.blSerieAChampion = false;
                AddCount(ref ls.SerieAChampion, 1022);
                break;
            case LeagueType.Bundesliga:
                if (!data.blBundesligaChampion) return;
                data.blBundesligaChampion = false;
                AddCount(ref ls.BundesligaChampion, 1023);
                break;
            case LeagueType.Marseille:
                if (!data.blFrenchChampion) return;
                data.blFrenchChampion = false;
                AddCount(ref ls.FrenchChampion, 1024);
                break;
            case LeagueType.Spanish:
                if (!data.blLaLigaChampion) return;
                data.blLaLigaChampion = false;
                AddCount(ref ls.LaLigaChampion, 1025);
                break;
        }
        // A league type missing from the switch reaches here with nothing changed and still saves.
        Save(ls);
    }

    //1026 老来得子
    public void GetChildWhenOld(bool tag_GetChildWhenOld)
    {
        // There is no per-game flag, so every true call counts.
        if (!tag_GetChildWhenOld)
        {
            return;
        }
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.GetChildWhenOld, 1026);
        Save(ls);
    }

    //1029 寒门贵子：子女资产过亿而自己始终未过两百万
    public void PoorFamilyBestChild(bool tag_childOwnHundredMillion, bool tag_aheadRich)
    {
        // This counts only when the child reached the mark and tag_aheadRich is false.
        if (!tag_childOwnHundredMillion || tag_aheadRich)
        {
            return;
        }
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.PoorFamilyBestChild, 1029);
        Save(ls);
    }

    //1031 时代人物：挑战全胜
    public void TimesFigures(bool hasFigures)
    {
        if (!GameProcessData.Instance.blTimesFigures || !hasFigures)
        {
            return;
        }
        GameProcessData.Instance.blTimesFigures = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.TimesFigures, 1031);
        Save(ls);
    }

    //1032 票房冠军：单部影片票房10亿
    public void BoxofficeChampion(long boxOffice)
    {
        // A single box office of at least 1,000,000,000 counts, at most once per game.
        if (!GameProcessData.Instance.blBoxofficeChampion || boxOffice < 1000000000)
        {
            return;
        }
        GameProcessData.Instance.blBoxofficeChampion = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.BoxofficeChampion, 1032);
        Save(ls);
    }

    //1033 艺术家：评分9分以上
    public void Artist(long boxOffice, float rating)
    {
        // Only the rating decides here: 9.0 counts and 8.9 does not.
        if (!GameProcessData.Instance.blArtist || rating < 9)
        {
            return;
        }
        GameProcessData.Instance.blArtist = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.Artist, 1033);
        Save(ls);
    }

    //1034 烂片之王：评分低于4分而票房10亿
    public void Kingofrottentablets(long boxOffice, float rating)
    {
        // This needs both a rating under 4 and a box office of at least 1,000,000,000. A rating of
        // exactly 4 fails.
        if (!GameProcessData.Instance.blKingofrottentablets || rating >= 4 || boxOffice < 1000000000)
        {
            return;
        }
        GameProcessData.Instance.blKingofrottentablets = false;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        AddCount(ref ls.Kingofrottentablets, 1034);
        Save(ls);
    }

    //1040-1042 挂机解锁关卡数达到3、6、9
    public void OnHookFinishCheckPoint()
    {
        // The loop counts every unlocked checkpoint, so the result reflects the current unlock
        // state, not a single new unlock.
        int count = 0;
        foreach (OnHookCheckPoint item in GameDataController.listOnHookCheckPoints)
        {
            if (item.saveData.tag_unlock)
            {
                count++;
            }
        }
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        // Each tier is added only while its counter is still 0, so repeated calls never raise it
        // past 1. onMain true sends the hint to the main screen. Example: 7 unlocked with all
        // counters at 0 earns 1040 and 1041 in one call, and 1042 waits for 9.
        if (count >= 3 && ls.OnHookBeatSaudi == 0)
        {
            AddCount(ref ls.OnHookBeatSaudi, 1040, true);
        }
        if (count >= 6 && ls.OnHookBeatFrance == 0)
        {
            AddCount(ref ls.OnHookBeatFrance, 1041, true);
        }
        if (count >= 9 && ls.OnHookBeatAmerica == 0)
        {
            AddCount(ref ls.OnHookBeatAmerica, 1042, true);
        }
        Save(ls);
    }

    //已达成的成就数量
    public int GetAchievementCount()
    {
        // This counts the table entries that AchievementShow reports as achieved for the current
        // save data. Nothing is written.
        int count = 0;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        foreach (KeyValuePair<int, Achievement_Item> item in GameDataController.Achievement_Item_Datas)
        {
            if (GameDataController._instance.m_AchievementShow.GetAchievementState(ls, item.Key))
            {
                count++;
            }
        }
        return count;
    }

    //计数加一，首次达成时提示
    private void AddCount(ref int counter, int ID, bool onMain = false)
    {
        // Example: a counter at 0 becomes 1 and shows the hint. A counter at 1 becomes 2 with no
        // hint.
        counter++;
        if (counter == 1)
        {
            ShowAchievementHint(ID, onMain);
        }
    }

    /// <summary>
    /// An ID missing from Achievement_Item_Datas shows nothing. onMain routes the hint to
    /// MainHintController, otherwise it goes to GameHintController.
    /// </summary>
    private void ShowAchievementHint(int ID, bool onMain = false)
    {
        Achievement_Item item;
        if (!GameDataController.Achievement_Item_Datas.TryGetValue(ID, out item))
        {
            return;
        }
        if (onMain)
        {
            MainHintController._instance.ShowMainOtherHint(item.name, true, true, HintType_MainOther.Achievement);
        }
        else
        {
            GameHintController._instance.ShowAchievementEventHint(item.name);
        }
    }

    /// <summary>
    /// Every check ends here, so each qualifying call writes the save data once.
    /// </summary>
    private void Save(LocalSelfJsonData ls)
    {
        PlayerPrfsTools.Instance.SaveUserData(ls);
    }
}
