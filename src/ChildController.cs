using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 子女：怀孕后下一年出生，逐年上学，22岁自立时需要家里出自立费用，工作后每年积累资产并给红包
/// </summary>
public class ChildController : MonoBehaviour
{
    public Player m_Player;

    public List<Child> allChilds = new List<Child>();

    /// <summary>
    /// 自立年龄
    /// </summary>
    public int growUpAge = 22;
    /// <summary>
    /// 工作后每年给红包的概率（百分比）与比例（年收入的百分比）
    /// </summary>
    public int redPocketRate = 30;
    public int redPocketPercent = 10;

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
        m_Player.m_KnapsackShowFere.tag_pregnancy = false;

        Child child = new Child();
        child.isBoy = UnityEngine.Random.Range(0, 2) == 0;
        child.name = GameDataController.ChildName_Data[UnityEngine.Random.Range(0, GameDataController.ChildName_Data.Count)];
        allChilds.Add(child);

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
            if (child.tag_grownUp)
            {
                child.asset += child.job.earning;
                if (UnityEngine.Random.Range(0, 100) < redPocketRate)
                {
                    GameHintController._instance.ShowChildRedPocketEventHint(child);
                }
                continue;
            }
            string stage = GetSchoolName(child.age);
            if (stage != string.Empty)
            {
                child.curStage = stage;
                GameHintController._instance.ShowStudyOrWorkEventHint(child);
            }
        }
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
        string place = GameDataController.SchoolPlaceName_Data[UnityEngine.Random.Range(0, GameDataController.SchoolPlaceName_Data.Count)];
        return place + list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// 到自立年龄的子女由家里一次付清自立费用并开始工作；钱不够时返回false
    /// </summary>
    public bool CanGrowUpAllChildren()
    {
        listWaitGrowUp.Clear();
        long cost = 0;
        foreach (Child child in allChilds)
        {
            if (!child.tag_grownUp && child.age >= growUpAge)
            {
                listWaitGrowUp.Add(child);
                cost += GameDataController.GrowUp_Data[0].cost;
            }
        }
        if (listWaitGrowUp.Count == 0)
        {
            return true;
        }
        if (m_Player.money < cost)
        {
            return false;
        }
        m_Player.money -= cost;
        foreach (Child child in listWaitGrowUp)
        {
            GrowUp(child, GameDataController.Job_Data[UnityEngine.Random.Range(0, GameDataController.Job_Data.Count)]);
        }
        return true;
    }

    /// <summary>
    /// 家里付不起自立费用：子女只能做收入最低的工作
    /// </summary>
    public void BecomePoorestGrowUp(string msg)
    {
        JobData poorest = GameDataController.Job_Data[0];
        foreach (JobData job in GameDataController.Job_Data)
        {
            if (job.earning < poorest.earning)
            {
                poorest = job;
            }
        }
        foreach (Child child in listWaitGrowUp)
        {
            GrowUp(child, poorest);
        }
        GameHintController._instance.ShowOtherInformEventHint(msg, false, true, true, HintType_Other.Common);
    }

    void GrowUp(Child child, JobData job)
    {
        child.tag_grownUp = true;
        child.job = job;
        child.curStage = job.name;
        GameHintController._instance.ShowStudyOrWorkEventHint(child);
    }

    public long GetHighestChildAsset()
    {
        long highest = 0;
        foreach (Child child in allChilds)
        {
            highest = Math.Max(highest, child.asset);
        }
        return highest;
    }

    public void ResetData()
    {
        allChilds.Clear();
        listWaitGrowUp.Clear();
    }
}
