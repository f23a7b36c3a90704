/*
 * Exercises children: pregnancy through MakeClose, birth and yearly growth through OnClickNextYear
 * or ChildController.NextYear, the choice between university and work at 18, red pockets and a
 * child's company. StartRun resets the children and the spouse panel after a fresh run. Dispose
 * flushes queued hints and clears children so that nothing carries into later tests in the Scene
 * collection. NewChild adds a child straight to allChilds with all six traits equal, so
 * trait-based choices are predictable.
 */
using UnityEngine;
using Xunit;

// 子女: 亲密怀孕, 出生, 成长, 上学或工作, 创业, 红包, 游戏结束时最高的子女资产
[Collection("Scene")]
public class ChildTests : System.IDisposable
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static Player P { get { return GameDataController._instance.m_Player; } }
    static ChildController Children { get { return P.m_ChildController; } }

    static void StartRun()
    {
        Game.StartRun();
        Children.ResetData();
        P.m_KnapsackShowFere.ResetData();
    }

    // 翻完排着的提示
    static void ShowHints()
    {
        // A hundred calls serve as an upper bound that empties the hint queue.
        for (int i = 0; i < 100; i++)
            Run("call GameHintController.ShowHintText");
    }

    // 不把测试排下的提示留给别的测试
    public void Dispose()
    {
        ShowHints();
        Children.ResetData();
    }

    // 带着传家宝招财金蟾 (必定怀孕) 亲密一次, 它的提示是排在最前的一条
    static void MakeCloseWithGoldToad()
    {
        ShowHints();
        // Heirloom 1003 and tag_mustpregnant make the attempt succeed, and the treasure hint it
        // raises is closed first; both are cleared again afterwards.
        GameDataController._instance.m_HeirloomCtrl.curTreasure = GameDataController.m_HeirloomTreasureData[1003];
        P.tag_mustpregnant = true;
        Run("call KnapsackShowFere.MakeClose");
        Run("call HintForTreasure.Close");
        P.tag_mustpregnant = false;
        GameDataController._instance.m_HeirloomCtrl.curTreasure = null;
    }

    // 一个性格与特质都给定的子女
    static Child NewChild(int age, float trait)
    {
        // Character 1001 is fixed so that only age and traits vary between children.
        Child child = new Child { name = "测试", age = age, character = GameDataController.Character_Datas[1001] };
        child.investigative = child.artistic = child.social = child.enterprising = child.conventional = child.realistic = trait;
        Children.allChilds.Add(child);
        return child;
    }

    [Fact]
    public void AMarriedPlayerHasAChildThatGrowsGoesToSchoolAndWorkAndItsAssetCountsAtGameOver()
    {
        StartRun();
        // Money and a zero discount make Associate affordable; it is retried up to 5 times until a
        // spouse is set.
        GameDataController.Appointment_Persons_Datas[1001].objBtn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        P.money = 100000;
        P.discountForAssociate = 0;
        for (int i = 0; i < 5 && P.fere == null; i++)
            Run("call AppointmentController.Associate");
        Assert.NotNull(P.fere);

        // 亲密怀孕, 下一年出生, 名字来自名字表
        MakeCloseWithGoldToad();
        Assert.True(P.m_KnapsackShowFere.tag_pregnancy);
        Run("call UIController.OnClickNextYear");
        Child child = Assert.Single(Children.allChilds);
        Assert.Contains(child.name, GameDataController.ChildName_Data);
        Assert.Equal(child.name, Children.txChildName.text);
        Assert.Equal(1, child.age);

        // 逐年长大: 3 岁上幼儿园, 18 岁考大学或工作, 之后有工作和资产
        for (int i = 0; i < 2; i++)
            Run("call UIController.OnClickNextYear");
        Assert.EndsWith("幼儿园", child.curStage);
        for (int i = 0; i < 20; i++)
        {
            // Money is topped up to 1,000,000 before each year so that family costs during growth
            // can be paid; 3 + 20 years gives age 23.
            P.money = 1000000;
            Run("call UIController.OnClickNextYear");
        }
        Assert.Equal(23, child.age);
        Assert.True(child.tag_grownUp);
        // A grown child's stage is either its job name or its company name.
        Assert.Contains(child.curStage, new[] { child.job.name, child.companyName });
        Assert.True(child.asset > 0);

        // 子女资产过亿而自己没有过两百万: 游戏结束时得到寒门贵子
        int count = PlayerPrfsTools.PlayData.PoorFamilyBestChild;
        // The child's asset is raised past one hundred million and the player's own money set to
        // 0, with tag_aheadRich cleared, so game over counts PoorFamilyBestChild.
        child.asset = 100000000;
        P.money = 0;
        P.tag_aheadRich = false;
        Run("call UIController.OnClickNextYear");
        Run("call UIController.AheadRetired");
        Assert.Equal(count + 1, PlayerPrfsTools.PlayData.PoorFamilyBestChild);
        Run("call GameOverUIController.ResetData");
        // ResetData on game over also empties the child list.
        Assert.Empty(Children.allChilds);
    }

    [Fact]
    public void MakeCloseHasThreeTriesAYearAndFailsAtTheChildLimit()
    {
        StartRun();
        // Three children reach the limit; the three tries are used up, so the counter shows 0 and
        // a fourth try gets the yearly-limit hint.
        for (int i = 0; i < 3; i++)
            NewChild(1, 5);
        for (int i = 0; i < 3; i++)
            Run("call KnapsackShowFere.MakeClose");
        Assert.False(P.m_KnapsackShowFere.tag_pregnancy);
        Assert.Equal("孩子数量已经达到上限。", P.m_KnapsackShowFere.txHint.text);
        Assert.Equal("亲密（0）", P.m_KnapsackShowFere.txMakeClose.text);
        Run("call KnapsackShowFere.MakeClose");
        Assert.Equal("今年已经亲密过了。", P.m_KnapsackShowFere.txHint.text);

        // 新的一年又有三次; 少于上限时可以怀孕
        Run("call UIController.OnClickNextYear");
        Assert.Equal("亲密（3）", P.m_KnapsackShowFere.txMakeClose.text);
        // Removing one child brings the count below the limit, so pregnancy is possible again.
        Children.allChilds.RemoveAt(0);
        MakeCloseWithGoldToad();
        Assert.True(P.m_KnapsackShowFere.tag_pregnancy);
        Assert.Equal("怀孕中", P.m_KnapsackShowFere.txMakeClose.text);
    }

    [Fact]
    public void At18TheTraitsDecideBetweenUniversityAndWorkAndTheMainTraitPicksTheJob()
    {
        StartRun();
        Child clever = NewChild(17, 10);
        Child plain = NewChild(17, 2);
        Children.NextYear();
        // After one NextYear both children are 18: trait 10 goes to university, trait 2 is ready
        // for work.
        Assert.Equal("哈佛大学", clever.curStage);
        Assert.False(clever.tag_readyForWork);
        Assert.True(plain.tag_readyForWork);

        // 自立: 家里付得起就按最高特质找工作, 付不起只能做收入最低的工作
        P.money = 0;
        // With no money, CanGrowUpAllChildren fails, and BecomePoorestGrowUp gives the lowest-paid
        // job.
        Assert.False(Children.CanGrowUpAllChildren());
        Children.BecomePoorestGrowUp("钱不够");
        Assert.Equal("厨师", plain.job.name);
        // Four more years take the university child to 22; with 100000 available,
        // GrowUp_Data[0].cost is paid once and the job follows the main trait.
        for (int i = 0; i < 4; i++)
            Children.NextYear();
        P.money = 100000;
        Assert.True(Children.CanGrowUpAllChildren());
        Assert.Equal(100000 - GameDataController.GrowUp_Data[0].cost, P.money);
        Assert.Equal("科学家", clever.job.name);
    }

    [Fact]
    public void AWorkingChildSendsRedPocketsAndAnEnterprisingOneStartsAGrowingBusiness()
    {
        StartRun();
        Child child = NewChild(30, 8);
        child.enterprising = 10;
        child.tag_grownUp = true;
        child.job = GameDataController.Job_Data.Find(j => j.name == "企业家");
        P.money = 0;
        // An enterprising job's red pocket pays the player 100000.
        GameHintController._instance.m_ChildRedPocket.SetMsg(child, P);
        Assert.Equal(100000, P.money);

        // 资产够了就创业; 特质好的公司每年资产增长五分之一
        child.asset = 1000000;
        // With 1,000,000 in assets the child founds a company: the asset becomes 2,000,000 that
        // year and 3,600,000 the next, 1.8 times.
        Children.NextYear();
        Assert.Equal(2000000, child.asset);
        Assert.Contains("投资控股", child.companyName);
        Assert.Equal(child.companyName, child.curStage);
        Children.NextYear();
        Assert.Equal(3600000, child.asset);
    }
}
