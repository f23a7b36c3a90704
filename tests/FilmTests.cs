/*
 * Drives the film feature of a running game scene through text commands and checks money,
 * finished-film records and on-screen text. StartRichRun opens a run with ample money and the film
 * panel. Prepare then builds one film in a fixed click order: genres, investment tier, a random
 * director and one random actor. StartFilm continues from there into shooting. Finished films are
 * read straight from the static BBC_FilmingController.m_FinishFilmDic, and the formula test
 * recomputes the box office from the same config constants the game reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// 商业帝国: 拍电影
[Collection("Scene")]
public class FilmTests
{
    /// <summary>
    /// Sends one command to the engine host and returns its text output; results of "show" commands
    /// are searched with Assert.Contains.
    /// </summary>
    static string Run(string command) { return EngineHost.Execute(command); }

    static Player P { get { return GameDataController._instance.m_Player; } }
    static BBC_FilmingController Films { get { return GameDataController._instance.m_BBC_FilmingController; } }
    /// <summary>
    /// Unlike the instance members above, the config is a static field; it supplies every cost and
    /// formula constant these tests recompute.
    /// </summary>
    static FilmingConfigData Config { get { return GameDataController.m_filmingConfigData; } }

    // 开一局, 钱够打开商业帝国, 打开它
    static void StartRichRun()
    {
        Game.StartRun();
        // Two billion covers every investment tier and hire cost used below, so no step here fails
        // for lack of money.
        Run("call UIController.TestAddMoney 2000000000");
        Run("click BBC_Button");
    }

    // 新建一部电影: 选类型, 投资档位, 随机导演, 一位随机演员; 返回影片按钮
    static BBC_Filming Prepare(int tier, params int[] genres)
    {
        Run("click investBtnPf(Clone)");
        foreach (int genre in genres)
            Run("click " + (FilmingType)(genre - 1));
        Run("click btnInvest");
        // The slider value is the index into Config.Investment_Amount_Array; it is set directly
        // before InvestBtn confirms the tier.
        Films.m_FilmingDeal.InVestSlider.value = tier;
        Run("click InvestBtn");
        Run("click btnRandomDirector");
        Run("click OkButton");
        Run("click btnRandomActor");
        Run("click OkButton");
        // The new film is the last child named filmBtnPf(Clone) under parent_Transform; Last
        // throws if none was created, so a failed setup stops the test here.
        return Films.parent_Transform.Cast<Transform>().Last(t => t.name == "filmBtnPf(Clone)").GetComponent<BBC_Filming>();
    }

    static BBC_Filming StartFilm(int tier, params int[] genres)
    {
        BBC_Filming film = Prepare(tier, genres);
        Run("click StartFilming");
        Run("click OkButton");
        // Confirms that the second OkButton really began shooting rather than leaving the film in
        // preparation.
        Assert.True(film.IfStartFilming());
        return film;
    }

    [Fact]
    public void AFilmIsDiscardedAnotherIsShotAndEarnsItsBoxOfficeAfterItsSecondYear()
    {
        StartRichRun();
        long money = P.money;
        BBC_Filming discarded = Prepare(0, 1);
        // Preparing alone already charges the tier-0 investment plus one random director and one
        // random actor, before any shooting starts.
        Assert.Equal(money - Config.Investment_Amount_Array[0] - Config.randomDirectorCost - Config.randomActorCost, P.money);
        Run("click DestroyBtn");
        Run("click OkButton");
        // Unity destroys objects at the end of a frame; after the short wait, Unity's overloaded
        // == reports the discarded film's component as null.
        Run("wait 0.1");
        Assert.True(discarded == null);

        money = P.money;
        BBC_Filming film = StartFilm(2, 1, 5);
        Assert.Equal(money - Config.Investment_Amount_Array[2] - Config.randomDirectorCost - Config.randomActorCost, P.money);
        // The title is drawn from the name pool of either chosen genre.
        Assert.Contains(film.filmName, GameDataController.m_FilmTypeToName[FilmingType.Action].Concat(GameDataController.m_FilmTypeToName[FilmingType.Science]));

        // One year in, nothing is finished and the button still shows the preparation text.
        Run("call UIController.OnClickNextYear");
        Assert.Empty(BBC_FilmingController.m_FinishFilmDic);
        Assert.Equal(LanguageController.GetText("tx_code_FilmingPreparation"), film.tx_FilmName.text);

        // The second year completes the film, so the dictionary must now hold exactly one entry.
        Run("call UIController.OnClickNextYear");
        FinishFilmingData data = Assert.Single(BBC_FilmingController.m_FinishFilmDic).Value.m_finishFilmData;
        Assert.True(data.boxOffice > 0);
        // Income is the box office times incomesNum, truncated to long by the cast.
        Assert.Equal((long)(data.boxOffice * Config.incomesNum), data.incomes);
        // The genres are sorted before comparing, so the order they were stored in does not
        // matter.
        Assert.Equal(new[] { FilmingType.Action, FilmingType.Science }, data.filmingTypesList.OrderBy(t => t).ToArray());
        Assert.Equal(film.filmName, film.tx_FilmName_Final.text);
    }

    // 票房 = F1 导演 × F2 演员 × F3 表演(0.9~1.1) × F4 市场匹配(随热度浮动) × F5 总票房 × F6 投资; 恐怖、科幻、情色片再乘加成
    [Fact]
    public void TheBoxOfficeIsTheProductOfItsFactorsAndScienceFictionGetsTheBonus()
    {
        StartRichRun();
        BBC_Filming film = StartFilm(1, 5, 8);
        DirectorData director = film.filmingOperatingObj.director.GetData();
        ActorData actor = film.filmingOperatingObj.GetUsedActorsData().Single();
        // A rate of 2 shows the player's income rate enters the box office (the factor 2 below);
        // finally puts it back to 1 even if a year step throws.
        P.filmIncomeUpRate = 2;
        try
        {
            Run("call UIController.OnClickNextYear");
            Run("call UIController.OnClickNextYear");
        }
        finally { P.filmIncomeUpRate = 1; }

        FilmingType[] types = { FilmingType.Science, FilmingType.MartialArts };
        // F1: average director skill over both genres, scaled to 0..1, less 0.5, cubed, times
        // directK1 plus directB1, floored at 0.01. For example, an average of 80 gives 0.3^3 =
        // 0.027 before K1 and B1.
        double f1 = Math.Max(0.01, Config.directK1 * Math.Pow(types.Average(t => director.DirectorData_Dic[t]) / 100.0 - 0.5, 3) + Config.directB1);
        // F2 follows the same curve, but the actor's average skill is first raised by the factor 1
        // + actorN2.
        double f2 = Math.Max(0.01, Config.actorK2 * Math.Pow(types.Average(t => actor.ActorData_Dic[t]) * (1 + Config.actorN2) / 100.0 - 0.5, 3) + Config.actorB2);
        double heat = types.Average(t => Films.FilmingHeatController.filmHeatData.FilmHeatDic[t]);
        // F4 falls as the average heat rank rises: rank 1 gives K4 * (B4 + 12). Spread is the
        // market noise band: N4 scaled by 1 - heat / 13, so a higher rank narrows it.
        double f4 = Config.matker_MatchK4 * (Config.matker_MatchB4 + 13 - heat), spread = Config.matker_MatchN4 * (1 - heat / 13);
        double f5 = Math.Max(0.01, Films.l_totalBoxOffice * Config.market_modulusN5 * Config.market_modulusK5);
        // The product leaves out only the random performance factor and the market noise. It uses
        // the tier-1 investment, investN6 and the doubled income rate.
        double rest = f1 * f2 * f4 * f5 * Config.Investment_Amount_Array[1] * Config.investN6 * 2;
        long boxOffice = BBC_FilmingController.m_FinishFilmDic.Values.Single().m_finishFilmData.boxOffice;
        // The bounds combine the 0.9 to 1.1 performance range with the ±spread band, plus 0.1%
        // slack for rounding the result to long.
        Assert.InRange(boxOffice, rest * 0.9 * (1 - spread) * 0.999, rest * 1.1 * (1 + spread) * 1.001);
    }

    [Fact]
    public void AFilmNeedsMoneyForItsFirstTierAndAFullCastBeforeItStarts()
    {
        StartRichRun();
        Run("wait 0.1");
        // The panel's child count is taken before the attempt, so a refused purchase must leave it
        // unchanged.
        int slots = Films.parent_Transform.childCount;
        // One below the tier-0 cost must be refused with the not-enough-money tip.
        P.money = Config.Investment_Amount_Array[0] - 1;
        Run("click investBtnPf(Clone)");
        Assert.Contains(LanguageController.GetText("tx_code_NotEnoughMoney_tip"), Run("show BBC_FilmingTip"));
        Assert.Equal(slots, Films.parent_Transform.childCount);

        // 没有演员不能开拍
        Run("call UIController.TestAddMoney 2000000000");
        BBC_Filming film = Prepare(0, 3);
        // Clearing the used-actor list directly leaves the film with no cast, which must block the
        // start.
        film.filmingOperatingObj.GetUsedActorsData().Clear();
        Run("click StartFilming");
        Assert.False(film.IfStartFilming());

        // 钱不够签演员: 提示, 不扣钱
        P.money = Config.randomActorCost - 1;
        Run("click btnRandomActor");
        Run("click OkButton");
        Assert.Empty(film.filmingOperatingObj.GetUsedActorsData());
        Assert.Equal(Config.randomActorCost - 1, P.money);
    }

    // 每年各类型的热度在 ±BoxOfficeFloat 内浮动后重排, 仍是 1 到 12 名
    [Fact]
    public void TheGenreHeatMovesEachYearAndStaysARanking()
    {
        // A standalone FilmHeatData needs no scene, only Init before yearly updates.
        FilmHeatData heat = new FilmHeatData();
        heat.Init();
        bool moved = false;
        // Runs up to 20 years and stops at the first year in which some genre's rank differs from
        // last year.
        for (int year = 0; year < 20 && !moved; year++)
        {
            heat.UpdateFilmHeatNextYear();
            // Sorting the ranks and comparing them with 1..12 proves each year leaves no duplicate
            // and no missing rank.
            Assert.Equal(Enumerable.Range(1, 12), heat.FilmHeatDic.Values.Select(v => (int)v).OrderBy(v => v));
            moved = heat.FilmHeatDic.Any(kv => kv.Value != heat.FilmHeatDicLastYear[kv.Key]);
        }
        Assert.True(moved);
    }

    // 挑战的票房排名: 最好一部影片占本年总票房 (亿) 的份额分 10 档; 没有影片排在最后之后
    [Fact]
    public void TheChallengeRanksTheBestFilmByItsShareOfTheYearsTotal()
    {
        StartRichRun();
        ChallengeController challenge = GameDataController._instance.m_UIController.m_ChallengeController;
        challenge.gameObject.SetActive(true);
        // Init runs only if the controller was never set up in this scene, since the tests share
        // it.
        if (!challenge.tag_init) Run("call ChallengeController.Init");
        Run("call ChallengeController.RefreshUI");
        challenge.tag_fail = false;
        Run("call ChallengeController.ShowOpenMsg");
        ChallengeItem item = GameDataController.Challenge_Item_Datas.First(i => i.sortEnum == ChallengeSort.BoxOfficeRank);
        item.btn.onClick.Invoke();
        // With no finished films, the player value is rank 11.
        Assert.Equal("11", challenge.m_ChallengeResult.txPlayerValue.text);

        BBC_Filming film = new GameObject("film").AddComponent<BBC_Filming>();
        // A box office of 15,000,000,000 is 150 in units of a hundred million. Against a year
        // total of 500 that is a 30% share, which lands in band 7.
        film.m_finishFilmData = new FinishFilmingData { boxOffice = 15000000000 };
        BBC_FilmingController.m_FinishFilmDic.Add(1, film);
        Films.l_totalBoxOffice = 500;
        // Clears the done flag so the same challenge button evaluates again.
        item.tag_hasChallenge = false;
        item.btn.onClick.Invoke();
        Assert.Equal("7", challenge.m_ChallengeResult.txPlayerValue.text);
        // Removes the fake film and hides the panels so later tests see an empty dictionary and a
        // closed challenge screen.
        BBC_FilmingController.m_FinishFilmDic.Clear();
        UnityEngine.Object.Destroy(film.gameObject);
        challenge.m_ChallengeResult.gameObject.SetActive(false);
        challenge.gameObject.SetActive(false);
    }
}
