/*
 * Runs the children system once a year. CheckPregnancy turns a pregnancy flag into a child whose
 * traits come from a random personality, and NextYear ages every child. Children who are not yet
 * independent have their traits grown and get schools assigned; independent ones earn, run any
 * company and may send a red packet hint. Children who are ready for work wait until
 * CanGrowUpAllChildren pays their combined cost. If that returns false, BecomePoorestGrowUp has to
 * follow, because it reuses the waiting list that call filled. University, job and company
 * outcomes all come from one weighted trait score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 子女：怀孕后下一年出生，特质随性格逐年成长，逐年上学，18岁按特质考大学或去工作，
/// 自立时需要家里出自立费用，按特质找工作，工作后每年积累资产并给红包，企业家特质的子女可能创业
/// </summary>
public class ChildController : MonoBehaviour
{
    public Player m_Player;

    public List<Child> allChilds = new List<Child>();

    /// <summary>
    /// 大学毕业自立的年龄
    /// </summary>
    public int growUpAge = 22;
    /// <summary>
    /// 工作后每年给红包的概率（百分比）与比例（年收入的百分比）
    /// </summary>
    public int redPocketRate = 30;
    public int redPocketPercent = 10;
    /// <summary>
    /// 考大学的年龄
    /// </summary>
    public int universityAge = 18;
    /// <summary>
    /// 创业需要的资产
    /// </summary>
    public long startBusinessAsset = 1000000;
    /// <summary>
    /// 出生时显示名字的文字（在设置子女名字的面板上）
    /// </summary>
    public Text txChildName;

    /// <summary>
    /// Holds only the children found by the latest CanGrowUpAllChildren pass.
    /// </summary>
    private List<Child> listWaitGrowUp = new List<Child>();

    /// <summary>
    /// 上一年怀孕则本年出生
    /// </summary>
    public void CheckPregnancy()
    {
        if (!m_Player.m_KnapsackShowFere.tag_pregnancy)
        {
            return;
        }
        // The flag is cleared first, so one pregnancy yields exactly one child.
        m_Player.m_KnapsackShowFere.tag_pregnancy = false;

        Child child = new Child();
        // The integer Range excludes 2, which gives an even split between boys and girls.
        child.isBoy = UnityEngine.Random.Range(0, 2) == 0;
        child.name = GameDataController.ChildName_Data[UnityEngine.Random.Range(0, GameDataController.ChildName_Data.Count)];
        // The personality is picked uniformly from all character entries, and the traits start at
        // its initial values.
        List<CharacterData> characters = new List<CharacterData>(GameDataController.Character_Datas.Values);
        child.character = characters[UnityEngine.Random.Range(0, characters.Count)];
        child.investigative = child.character.init_investigative;
        child.artistic = child.character.init_artistic;
        child.social = child.character.init_social;
        child.enterprising = child.character.init_enterprising;
        child.conventional = child.character.init_conventional;
        child.realistic = child.character.init_realistic;
        txChildName.text = child.name;
        allChilds.Add(child);

        // Player flags for a birth in year 50 or later and for having at least one son and one
        // daughter. Both are only ever set to true here.
        if (GameDataController.year >= 50)
        {
            m_Player.tag_GetChildWhenOld = true;
        }
        bool hasBoy = false;
        bool hasGirl = false;
        foreach (Child item in allChilds)
        {
            hasBoy |= item.isBoy;
            hasGirl |= !item.isBoy;
        }
        if (hasBoy && hasGirl)
        {
            m_Player.tag_SonAndDaughter = true;
        }

        GameHintController._instance.ShowSetChildNameEventHint();
    }

    public void NextYear()
    {
        foreach (Child child in allChilds)
        {
            child.age++;
            // Independent children skip growth and school. Each year they add the job earning,
            // then update the company, then have a redPocketRate chance of a red packet: Range(0,
            // 100) < 30 covers 30 of the 100 values.
            if (child.tag_grownUp)
            {
                child.asset += child.job.earning;
                UpdateBusiness(child);
                if (UnityEngine.Random.Range(0, 100) < redPocketRate)
                {
                    GameHintController._instance.ShowChildRedPocketEventHint(child);
                }
                continue;
            }
            // Traits grow before the school logic runs, so the exam at 18 uses this year's values.
            Grow(child);
            if (child.age == universityAge)
            {
                GoToUniversityOrWork(child);
                continue;
            }
            // Children who went to university become ready here; those who failed the exam already
            // have the flag set and simply keep ageing.
            if (child.age == growUpAge)
            {
                //大学毕业
                child.tag_readyForWork = true;
                continue;
            }
            // At ages other than 3, 6, 12 and 15 the stage stays the same and no hint is shown.
            string stage = GetSchoolName(child.age);
            if (stage != string.Empty)
            {
                child.curStage = stage;
                GameHintController._instance.ShowStudyOrWorkEventHint(child);
            }
        }
    }

    /// <summary>
    /// 特质按性格每年变化，家里的车房（子女属性）让每种特质每年多涨，限定在0~10
    /// </summary>
    void Grow(Child child)
    {
        CharacterData c = child.character;
        // The knapsack child property divided by 100 is added to every trait, even one with a '-'
        // symbol: 50 gives +0.5.
        float extra = m_Player.knapsackController.GetKnapsackChildRollProperty() / 100f;
        child.investigative = Change(child.investigative, c.cal_symbol_investigative, c.cg_investigative, extra);
        child.artistic = Change(child.artistic, c.cal_symbol_artistic, c.cg_artistic, extra);
        child.social = Change(child.social, c.cal_symbol_social, c.cg_social, extra);
        child.enterprising = Change(child.enterprising, c.cal_symbol_enterprising, c.cg_enterprising, extra);
        child.conventional = Change(child.conventional, c.cal_symbol_conventional, c.cg_conventional, extra);
        child.realistic = Change(child.realistic, c.cal_symbol_realistic, c.cg_realistic, extra);
    }

    float Change(float value, char symbol, float cg, float extra)
    {
        if (symbol == '-')
        {
            cg = -cg;
        }
        // Example: 9.5 with '+', cg 0.8 and extra 0.2 gives 10.5, clamped to 10; 0.3 with '-', cg
        // 0.8 and no extra gives -0.5, clamped to 0.
        return Math.Min(Math.Max(value + cg + extra, 0f), 10f);
    }

    /// <summary>
    /// 子女特质按表中一行的权重打分（0~100）
    /// </summary>
    int GetScore(Child child, int investigative, int artistic, int social, int enterprising, int conventional, int realistic)
    {
        // This is a weighted average scaled by 10, so traits of 0..10 map to 0..100. Example:
        // investigative 8 with weight 2 and social 5 with weight 1 give (16 + 5) * 10 / 3 = 70,
        // and the int cast truncates.
        float sum = child.investigative * investigative + child.artistic * artistic + child.social * social
            + child.enterprising * enterprising + child.conventional * conventional + child.realistic * realistic;
        int weight = investigative + artistic + social + enterprising + conventional + realistic;
        return Mathf.Clamp((int)(sum * 10 / weight), 0, 100);
    }

    /// <summary>
    /// 最高的特质
    /// </summary>
    CharactorSort GetMainSort(Child child)
    {
        // Only a strictly larger value replaces the current one, so a tie keeps the earlier trait
        // and investigative wins any tie it is part of.
        CharactorSort sort = CharactorSort.Investigative;
        float max = child.investigative;
        float[] values = { child.artistic, child.social, child.enterprising, child.conventional, child.realistic };
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] > max)
            {
                max = values[i];
                // This relies on the enum order after Artistic matching the order of the values
                // array.
                sort = CharactorSort.Artistic + i;
            }
        }
        return sort;
    }

    /// <summary>
    /// 18岁：按特质得分考上录取分数最高的大学（国内或国外），都考不上就去工作
    /// </summary>
    void GoToUniversityOrWork(Child child)
    {
        SchoolData best = null;
        // The domestic and foreign lists are merged into a new list, so the data lists themselves
        // are left unchanged.
        List<SchoolData> all = new List<SchoolData>(GameDataController.DomesticUniversity_Data);
        all.AddRange(GameDataController.ForeignUniversity_Data);
        foreach (SchoolData school in all)
        {
            int score = GetScore(child, school.investigative, school.artistic, school.social, school.enterprising, school.conventional, school.realistic);
            // Among the schools whose entrance grade the score meets, the highest grade is kept;
            // when grades are equal, the first school found stays.
            if (score >= school.entranceGrade && (best == null || school.entranceGrade > best.entranceGrade))
            {
                best = school;
            }
        }
        if (best == null)
        {
            // Without an admission the child is ready for work at once, and curStage keeps its
            // high school name.
            child.tag_readyForWork = true;
            return;
        }
        child.curStage = best.name;
        GameHintController._instance.ShowStudyOrWorkEventHint(child);
    }

    /// <summary>
    /// 按最高特质的工作类别找工作：得分落在工作的最小最大之间，取收入最高的；都不合适取类别中最低的
    /// </summary>
    JobData ChooseJob(Child child)
    {
        // Only jobs in the category of the highest trait are considered.
        List<JobData> jobs = GetJobsBySort(GetMainSort(child));
        JobData choose = null;
        foreach (JobData job in jobs)
        {
            int score = GetScore(child, job.investigative, job.artistic, job.social, job.enterprising, job.conventional, job.realistic);
            // A job fits when the score is within [min, max] inclusive; when earnings tie, the
            // first fitting job is kept.
            if (score >= job.min && score <= job.max && (choose == null || job.earning > choose.earning))
            {
                choose = job;
            }
        }
        if (choose != null)
        {
            return choose;
        }
        // The fallback is the job with the lowest min in the category, read starting from jobs[0],
        // so the category list must not be empty.
        choose = jobs[0];
        foreach (JobData job in jobs)
        {
            if (job.min < choose.min)
            {
                choose = job;
            }
        }
        return choose;
    }

    List<JobData> GetJobsBySort(CharactorSort sort)
    {
        JobChoose jc = GameDataController.workAndCompanyChoose;
        switch (sort)
        {
            case CharactorSort.Investigative:
                return jc.investigativeJobs;
            case CharactorSort.Artistic:
                return jc.artisticJobs;
            case CharactorSort.Social:
                return jc.socialJobs;
            case CharactorSort.Enterprising:
                return jc.enterprisingJobs;
            case CharactorSort.Conventional:
                return jc.conventionalJobs;
            // Realistic and any other value map to realistic jobs.
            default:
                return jc.realisticJobs;
        }
    }

    /// <summary>
    /// 企业家特质最高的子女资产够了就创业；创业后每年按特质得分（加上运气）决定资产增长、持平、缩小或破产
    /// </summary>
    void UpdateBusiness(Child child)
    {
        // An empty name means there is no company, so this year only the founding check runs and
        // there is no growth.
        if (child.companyName == string.Empty)
        {
            // Founding needs enterprising to be the top trait under GetMainSort's tie rule and an
            // asset of at least startBusinessAsset.
            if (GetMainSort(child) == CharactorSort.Enterprising && child.asset >= startBusinessAsset)
            {
                child.companyName = GetCompanyName(child);
                child.curStage = child.companyName;
                GameHintController._instance.ShowStudyOrWorkEventHint(child);
            }
            return;
        }
        foreach (CompanyStateData data in GameDataController.CompanyState_Data.Values)
        {
            int score = GetScore(child, data.investigative, data.artistic, data.social, data.enterprising, data.conventional, data.realistic);
            // Each state row rolls its own luck from -20 to 20 inclusive, because the integer
            // Range excludes 21, then clamps the result to 0..100.
            score = Mathf.Clamp(score + UnityEngine.Random.Range(-20, 21), 0, 100);
            // The first row whose range contains the score applies, and the loop stops there; if
            // no row matches, the asset stays unchanged.
            if (score < data.min || score > data.max)
            {
                continue;
            }
            switch (data.companyState)
            {
                case CompanyState.Up:
                    // Up adds a fifth using integer division, so 1,000,000 becomes 1,200,000; Down
                    // removes a fifth, which would give 800,000.
                    child.asset += child.asset / 5;
                    break;
                case CompanyState.Down:
                    child.asset -= child.asset / 5;
                    break;
                case CompanyState.Break:
                    // Bankruptcy wipes the asset and sends the child back to the job; a new
                    // company can be founded once the asset has grown back.
                    child.asset = 0;
                    child.companyName = string.Empty;
                    child.curStage = child.job.name;
                    break;
            }
            return;
        }
    }

    /// <summary>
    /// 公司名：地名 + 字号 + 按最高特质的行业 + 公司类别
    /// </summary>
    string GetCompanyName(Child child)
    {
        CharactorSort sort = GetMainSort(child);
        string industry = string.Empty;
        foreach (CompanyNameData data in GameDataController.CompanyIndustryName_Data)
        {
            // Later matching rows overwrite earlier ones, so the last industry name for the trait
            // wins, and no match leaves the industry part empty.
            if (data.charactorSort == sort)
            {
                industry = data.name;
            }
        }
        return GameDataController.CompanyPlaceName_Data[UnityEngine.Random.Range(0, GameDataController.CompanyPlaceName_Data.Count)]
            + GameDataController.CompanyMidName_Data[UnityEngine.Random.Range(0, GameDataController.CompanyMidName_Data.Count)]
            + industry
            + GameDataController.CompanySortName_Data[UnityEngine.Random.Range(0, GameDataController.CompanySortName_Data.Count)];
    }

    string GetSchoolName(int age)
    {
        List<string> list = null;
        switch (age)
        {
            case 3:
                list = GameDataController.KindergartenName_Data;
                break;
            case 6:
                list = GameDataController.PrimarySchoolName_Data;
                break;
            case 12:
                list = GameDataController.JuniorSchoolName_Data;
                break;
            case 15:
                list = GameDataController.HighSchoolName_Data;
                break;
            default:
                return string.Empty;
        }
        // The result is a random place name followed by a random name from that stage's list.
        string place = GameDataController.SchoolPlaceName_Data[UnityEngine.Random.Range(0, GameDataController.SchoolPlaceName_Data.Count)];
        return place + list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// 没考上大学或大学毕业的子女由家里一次付清自立费用并按特质开始工作；钱不够时返回false
    /// </summary>
    public bool CanGrowUpAllChildren()
    {
        listWaitGrowUp.Clear();
        long cost = 0;
        foreach (Child child in allChilds)
        {
            if (!child.tag_grownUp && child.tag_readyForWork)
            {
                listWaitGrowUp.Add(child);
                // Every waiting child costs the cost of the first GrowUp_Data row: three children
                // at 50,000 each need 150,000.
                cost += GameDataController.GrowUp_Data[0].cost;
            }
        }
        // With no one waiting, the call succeeds without charging anything.
        if (listWaitGrowUp.Count == 0)
        {
            return true;
        }
        // The payment is all or nothing: if the total is short, no child is set up and no money is
        // taken, and the list is kept for BecomePoorestGrowUp.
        if (m_Player.money < cost)
        {
            return false;
        }
        m_Player.money -= cost;
        foreach (Child child in listWaitGrowUp)
        {
            // Each child chooses a job from their own traits.
            GrowUp(child, ChooseJob(child));
        }
        return true;
    }

    /// <summary>
    /// 家里付不起自立费用：子女只能做收入最低的工作
    /// </summary>
    public void BecomePoorestGrowUp(string msg)
    {
        // Takes the lowest-earning job in the whole table, whatever the child's traits; on a tie
        // the earlier job is kept.
        JobData poorest = GameDataController.Job_Data[0];
        foreach (JobData job in GameDataController.Job_Data)
        {
            if (job.earning < poorest.earning)
            {
                poorest = job;
            }
        }
        // Uses the list from the last CanGrowUpAllChildren call, and takes no money here.
        foreach (Child child in listWaitGrowUp)
        {
            GrowUp(child, poorest);
        }
        GameHintController._instance.ShowOtherInformEventHint(msg, false, true, true, HintType_Other.Common);
    }

    void GrowUp(Child child, JobData job)
    {
        // Once the child is marked independent, NextYear switches them to earning.
        child.tag_grownUp = true;
        child.job = job;
        child.curStage = job.name;
        GameHintController._instance.ShowStudyOrWorkEventHint(child);
    }

    public long GetHighestChildAsset()
    {
        // Starts at 0, so with no children the result is 0.
        long highest = 0;
        foreach (Child child in allChilds)
        {
            highest = Math.Max(highest, child.asset);
        }
        return highest;
    }

    public void ResetData()
    {
        // Clears both lists so a new game starts with no children.
        allChilds.Clear();
        listWaitGrowUp.Clear();
    }
}
