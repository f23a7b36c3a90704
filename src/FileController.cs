/*
 * Reads the game's CSV tables into typed objects kept in static collections on GameDataController,
 * and merges several of them with the player's saved data. Start points the shared ReadeData_CSV
 * reader at the chosen language and starts StartGame. StartGame calls the loaders in a fixed order
 * with short waits between groups, then runs Init to link the idle checkpoints, their items and
 * the save data before the loading screen enters the game. Each loader calls LoadFile and then
 * reads the reader's current rows, so one table is fully read before the next is loaded. Some
 * loaders add entries missing from the save at default values and write the save back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using System.Reflection;

/// <summary>
/// Lives on a scene object. The serialized references below are used by the loaders without null
/// checks, so they have to be assigned in the Inspector before Start runs.
/// </summary>
public class FileController : MonoBehaviour
{
    /// <summary>
    /// Supplies the material and sprites copied into every science tree leaf, and gets ReturnPoint
    /// once that table is read. The same loader also fills dicTreeCount, but that dictionary
    /// belongs to GameDataController._instance.m_ScienceTreeController, not to this reference.
    /// </summary>
    public ScienceTreeController scienceTreeController;
    /// <summary>
    /// Supplies the default and active background sprites given to every family influence item, and
    /// gets ReturnPoint after those items and their saved levels are read.
    /// </summary>
    public FamilyInfluenceController m_FamilyInfluenceController;
    /// <summary>
    /// Chooses the reader's data path, the language text files and the labels of daily event
    /// results. Only ChineseSimplified and ChineseTraditional have branches in this class.
    /// </summary>
    public LanguageType languageType;
    /// <summary>
    /// EnterGame on this controller is called once, at the very end of StartGame, after every table
    /// has been read and Init has linked the idle data.
    /// </summary>
    public GameLoadingController m_GameLoadingController;

    /// <summary>
    /// Global handle to this loader. Awake fills it, or GetInstance does so lazily when it is still
    /// null.
    /// </summary>
    public static FileController instance = null;
    void Awake()
    {
        // Only the first FileController to wake is stored, so a second one in the scene does not
        // replace it.
        if (instance == null)
            instance = this;
    }
    public static FileController GetInstance()
    {
        // Builds an instance with new only when Awake has not stored one yet; otherwise it returns
        // the stored scene instance.
        if (instance == null)
            instance = new FileController();

        return instance;
    }

    #region 协程
    void Start()
    {
        // The data path and the language names are set before the coroutine starts, because every
        // loader in StartGame reads through this same reader instance.
        ReadeData_CSV.GetInstance().SetDataPath(languageType);

        LanguagePackage.InitName(languageType);

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Loads all tables in a set order and yields short waits between groups, which spreads the
    /// work over several frames instead of one. The order matters where loaders use each other's
    /// results. The partner table must be read before the idle checkpoint table looks partners up
    /// by fereID. All four OnHook tables must be in place before Init links them.
    /// </summary>
    private IEnumerator<WaitForSeconds> StartGame()
    {
        GameDataController.tag_onMain = true;

        GameDataController._instance.m_IconGatherController.SetAllDicIcon();

        yield return new WaitForSeconds(1.0f);//非常危险，请千万不要修改这行代码的位置和数据，可带来不可预估的结果

        #region 需要动态更新到网站上

        // Language strings are read first, before any game table.
        LoadLanguageData();

        // Base values are read next, and LoadBaseData passes them on through InitBaseData as soon
        // as its loop ends.
        LoadBaseData();

        yield return new WaitForSeconds(0.1f);


        LoadIndustryData();

        // LoadItemData also reads and rewrites the saved goods state, so item flags here already
        // reflect the player's progress.
        LoadItemData();

        yield return new WaitForSeconds(0.1f);


        LoadPayment_Recreation_Data();

        LoadPayment_Car_Data();

        yield return new WaitForSeconds(0.1f);

        LoadPayment_DwellingHouse_Data();

        LoadPayment_Donation_Data();

        LoadPayment_EasterEgg_Data();

        yield return new WaitForSeconds(0.1f);

        // Partners are read here, well before LoadOnHookCheckPointData, which indexes
        // Appointment_Persons_Datas by each checkpoint's fereID and needs those entries to exist.
        LoadAppointment_Person_Data();

        yield return new WaitForSeconds(0.1f);

        LoadCharacter_Data();

        yield return new WaitForSeconds(0.1f);

        LoadCompanyName_Data();

        yield return new WaitForSeconds(0.1f);

        LoadDomesticUniversity_Data();

        yield return new WaitForSeconds(0.1f);

        LoadForeignUniversity_Data();

        yield return new WaitForSeconds(0.1f);

        // The child-related tables that follow (growth, jobs, schools, names, business states)
        // each clear their target collection before filling it.
        LoadGrowUp_Data();

        LoadJob_Data();

        LoadSchool_Data();

        yield return new WaitForSeconds(0.1f);

        LoadChildName_Data();

        LoadStartBusiness_Data();

        LoadAchievement_Data();

        yield return new WaitForSeconds(0.1f);

        LoadHealthData();

        LoadTriggerReputarionEventRateData();

        LoadReputarionEventData();

        yield return new WaitForSeconds(0.1f);

        LoadRemarkJudgeData();

        yield return new WaitForSeconds(0.1f);

        // Remark contents are keyed by three joined numbers, read after the judge thresholds they
        // go with.
        LoadRemarkContentData();

        // The reputation daily event is read in two parts through generic helpers: first the
        // trigger rates, then the event contents with their choices and results.
        LoadDailyEvent_ReputationTriggerRateData();

        ////加载声望Event触发Event的概率表格 
        LoadDailyEvent_ReputationContentData();//加载声望Event，声望Event与其他两个的数据表格结构略有差别

        yield return new WaitForSeconds(0.1f);

        LoadScienceTree_Point_Data();

        // The science tree loader ends with SetFamilyLevel, so familyLevel is known once this call
        // returns.
        LoadScienceTree_Data();

        LoadClassmatesReunion_TypeRate_Data();

        yield return new WaitForSeconds(0.1f);


        LoadBallTeamData();

        // The ball team config and the coal mine config each replace their whole config object,
        // rather than adding to a list.
        LoadBallTeamConfigData();

        LoadCoalMineData();

        yield return new WaitForSeconds(0.1f);

        LoadCoalMineConfigData();

        LoadCoalMineEvent();

        yield return new WaitForSeconds(0.1f);

        //加载拍电影评分表格
        LoadFilmRatingData();

        LoadActorsData();

        LoadDirectorData();

        LoadFilmingConfigData();

        //加载拍摄电影的名字的表格
        LoadFilmNameData();

        //加载幸运数字的表格
        LoadFilmLuckyNumData();

        //加载跟投的表格
        LoadInvestFilmData();

        yield return new WaitForSeconds(0.1f);


        LoadClassmateReunionCarRankingEvent();

        LoadClassmateReunionHouseRankingEvent();

        yield return new WaitForSeconds(0.1f);


        // Nine word files, numbered 01 to 09, are read one after another into one list. Only the
        // call for 01 clears the list, so the later files append to it.
        LoadSensitiveWordsEvent("01");
        yield return new WaitForSeconds(0.05f);

        LoadSensitiveWordsEvent("02");
        yield return new WaitForSeconds(0.05f);

        LoadSensitiveWordsEvent("03");
        yield return new WaitForSeconds(0.05f);

        LoadSensitiveWordsEvent("04");
        yield return new WaitForSeconds(0.05f);

        LoadSensitiveWordsEvent("05");
        yield return new WaitForSeconds(0.05f);

        LoadSensitiveWordsEvent("06");
        yield return new WaitForSeconds(0.05f);

        LoadSensitiveWordsEvent("07");
        yield return new WaitForSeconds(0.05f);

        LoadSensitiveWordsEvent("08");
        yield return new WaitForSeconds(0.05f);

        LoadSensitiveWordsEvent("09");
        yield return new WaitForSeconds(0.05f);

        // Family influence items take their saved levels from the player data, and the merged
        // levels are saved back inside the loader.
        LoadFamilyInfluenceItemData();


        yield return new WaitForSeconds(0.1f);

        LoadChallengeData();

        yield return new WaitForSeconds(0.1f);

        // LoadHeirloomTreasureData restores the saved treasure list and the chosen treasure, using
        // the treasure table it has just filled to refresh icon names.
        LoadHeirloomTreasureData();

        LoadHeirloomPropertyData();

        LoadHeirloomStrengthenCostData();

        LoadHeirloomIdleAboutItemWeightData();

        yield return new WaitForSeconds(0.1f);

        LoadStoreGoodsDiamond_Data();

        LoadStoreGoodsTalent_Data();

        yield return new WaitForSeconds(0.1f);


        // The qualifying tables are read together. The reward table may be read again from Init
        // when its test flag is set.
        LoadQualifyingNameData();

        LoadQualifyingLevelData();

        LoadQualifyingRankingData();

        LoadQualifyingRivalCharacterData();

        LoadQualifyingRivalIncomeRateData();

        LoadQualifyingRewardData();


        yield return new WaitForSeconds(0.1f);

        // Foreign trade areas are keyed by an area type derived from the row ID, followed by the
        // asset flow rates and the market share remarks.
        LoadFTradeAreaData();

        LoadFTradeAssetStreamData();

        LoadFTradeRemarkData();


        yield return new WaitForSeconds(0.1f);


        // The OnHook tables come last. The item level chain is linked inside its own loader, while
        // checkpoints and items are linked to each other and to the save only in Init.
        LoadOnHookItemData();

        LoadOnHookItemLvData();

        LoadOnHookCheckPointData();

        LoadOnHookMultiple();

        #endregion


        yield return null;//如果使用协程，这里的协程必须写，要不然下面的类实例的开始执行方法可能会先执行而后协程后出现

        // Runs only after every loader above has finished, so the linking in Init sees complete
        // tables.
        Init();

        // The loading screen hands over only after Init. The offline income display comes after
        // the OnHook controller has been initialised inside Init.
        m_GameLoadingController.EnterGame();

        GameDataController._instance.m_OnHookController.m_OnHookOfflineIncome.ShowOfflineIncome();
    }

    private void Init()
    {
        // Matching runs first, so checkpoint and item save objects hold their restored values
        // before the heirloom, qualifying, OnHook and foreign trade controllers below are
        // initialised.
        MatchOnHookCheckPointItem();

        //设置传家宝的图标库
        GameDataController._instance.m_HeirloomCtrl.SetDicIcon();

        GameDataController._instance.m_QualifyingController.Init();

        GameDataController._instance.m_OnHookController.Init_Part1();

        GameDataController._instance.m_OnHookController.m_OnHookSoloAddition.Init();

        GameDataController._instance.m_BBC_FTradeController.Init();

        // With the test reward flag set, the reward table is read a second time.
        // LoadQualifyingRewardData clears its dictionary first, so the second read replaces the
        // entries instead of colliding with them.
        if (GameDataController._instance.m_QualifyingController.tag_testRewardSeason)
        {
            LoadQualifyingRewardData();
        }

    }
    /// <summary>
    /// 加载资产数据（并初始化资产管理器资产数据）
    /// </summary>
    private void LoadOnHookItemData()
    {
        // Each item row yields two objects: the table data, keyed by ID, and a save-data object
        // built from it. That save object later receives the player's stored progress in
        // MatchOnHookCheckPointItem.
        ReadeData_CSV.GetInstance().LoadFile("OnHookItem_data");
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            OnHookItemOriData item = new OnHookItemOriData();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            item.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            int num = ReadeData_CSV.GetInstance().GetInt(i, 2);
            // Column 2 holds the checkpoint number. The item is later filed under the checkpoint
            // with the same type, so this number has to match a row of the checkpoint table.
            // Numbers outside 1 to 11 give None.
            item.checkPointType = GetCheckPointType(num);
            item.unlockMoney = ReadeData_CSV.GetInstance().GetDouble(i, 3);
            item.countDown = ReadeData_CSV.GetInstance().GetFloat(i, 4);
            item.initIncome = ReadeData_CSV.GetInstance().GetDouble(i, 5);
            item.managerCount = ReadeData_CSV.GetInstance().GetInt(i, 6);
            item.Qn = ReadeData_CSV.GetInstance().GetDouble(i, 7);
            item.iconName = ReadeData_CSV.GetInstance().GetString(i, 8);
            item.num = ReadeData_CSV.GetInstance().GetInt(i, 9);

            // Item IDs must be unique in the table, since a keyed Add rejects a repeated key.
            GameDataController.dicOnHookItemData.Add(item.ID, item);

            //用于把初始化好的资产数据存储于资产管理中
            OnHookItemSaveData saveData = new OnHookItemSaveData();
            // saveData.Init receives the table row. The save object then goes into an ID
            // dictionary, used to restore saved progress, and into a list, walked in table order
            // when items are grouped under their checkpoint.
            saveData.Init(item);
            GameDataController.dicOnHookItemSaveData.Add(saveData.ID, saveData);
            GameDataController.listOnHookItemSaveData.Add(saveData);

        }
    }
    /// <summary>
    /// 加载资产等级数据
    /// </summary>
    private void LoadOnHookItemLvData()
    {
        ReadeData_CSV.GetInstance().LoadFile("OnHookItemLv_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            OnHookItemLvData lvItem = new OnHookItemLvData();
            lvItem.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            lvItem.Lv = ReadeData_CSV.GetInstance().GetInt(i, 1);
            lvItem.cumulativeLv = ReadeData_CSV.GetInstance().GetInt(i, 2);
            lvItem.timeReduction = ReadeData_CSV.GetInstance().GetFloat(i, 3);
            // Levels stay in table row order. MatchOnHookItemLvData links neighbours by list
            // position, so the row order defines which level comes before and after another.
            GameDataController.listOnHookItemLvData.Add(lvItem);

        }
        // Linking happens right here, once the list is complete, not later in Init.
        MatchOnHookItemLvData();
    }
    /// <summary>
    /// 加载关卡数据
    /// </summary>
    private void LoadOnHookCheckPointData()
    {
        // Each row produces three objects: the table data, a save-data object built from it, and
        // an OnHookCheckPoint that holds both. All three are keyed by checkpoint type, so each
        // checkpoint number may appear only once in the table.
        ReadeData_CSV.GetInstance().LoadFile("OnHookCheckPoint_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            OnHookCheckPointOriData tmpItem = new OnHookCheckPointOriData();
            tmpItem.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            tmpItem.checkPointNum = ReadeData_CSV.GetInstance().GetInt(i, 1);
            tmpItem.checkPointType = GetCheckPointType(tmpItem.checkPointNum);
            tmpItem.name = ReadeData_CSV.GetInstance().GetString(i, 2);
            tmpItem.unlockIncome = Convert.ToDouble(ReadeData_CSV.GetInstance().GetString(i, 3));
            tmpItem.costMillionaire = ReadeData_CSV.GetInstance().GetInt(i, 4);
            tmpItem.costMultiMmillionaire = ReadeData_CSV.GetInstance().GetInt(i, 5);
            tmpItem.costBillionaire = ReadeData_CSV.GetInstance().GetInt(i, 6);
            tmpItem.bgName = ReadeData_CSV.GetInstance().GetString(i, 7);            
            tmpItem.unlockA = ReadeData_CSV.GetInstance().GetDouble(i, 8);
            tmpItem.unlockB = ReadeData_CSV.GetInstance().GetDouble(i, 9);
            tmpItem.unlockC = ReadeData_CSV.GetInstance().GetDouble(i, 10);
            tmpItem.fereID = ReadeData_CSV.GetInstance().GetInt(i, 11);
            tmpItem.WritePointID = ReadeData_CSV.GetInstance().GetString(i, 12);

            GameDataController.dicOnHookCheckPointData.Add(tmpItem.checkPointType, tmpItem);

            //用于把初始化好的关卡数据存储于关卡管理中
            OnHookCheckPointSaveData saveData = new OnHookCheckPointSaveData();
            saveData.Init(tmpItem);
            GameDataController.dicOnHookCheckPointSaveData.Add(saveData.checkPointType, saveData);
            GameDataController.listOnHookCheckPointSaveData.Add(saveData);
            //再初始化挂机关卡列表
            OnHookCheckPoint checkPointItem = new OnHookCheckPoint();
            checkPointItem.oriData = tmpItem;
            checkPointItem.saveData = saveData;
            // A fereID of 0 means the checkpoint has no partner. Any other value is looked up in
            // the partner table read earlier in StartGame, so that partner must exist there.
            if (checkPointItem.oriData.fereID != 0)
            {
                checkPointItem.fere = GameDataController.Appointment_Persons_Datas[checkPointItem.oriData.fereID];
            }
            GameDataController.dicOnHookCheckPoints.Add(tmpItem.checkPointType, checkPointItem);            
            // The list keeps table order. MatchOnHookCheckPointItem uses that order to set each
            // checkpoint's former and next neighbour.
            GameDataController.listOnHookCheckPoints.Add(checkPointItem);

        }

    }
    /// <summary>
    /// 加载情缘关卡阶段加成数据
    /// </summary>
    private void LoadOnHookMultiple()
    {
        ReadeData_CSV.GetInstance().LoadFile("OnHookMultiple_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            OnHookMultiple item = new OnHookMultiple();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            // The ID decides both which columns are read and where the row goes. 2001 to 2999 also
            // read an achievement threshold from column 1; every row reads the addition from
            // column 2.
            if (item.ID > 2000 && item.ID < 3000)
            {
                item.achievementJudge = ReadeData_CSV.GetInstance().GetFloat(i, 1);
            }
            item.addition= ReadeData_CSV.GetInstance().GetDouble(i, 2);

            // IDs 1001 to 1999 go into the qualifying dictionary keyed by ID, and 2001 to 2999
            // into the achievement list in table order. Rows outside these ranges, including
            // exactly 1000, 2000 and 3000, are read and then dropped. For example, ID 2003 lands
            // in the list with its threshold, while ID 1003 keeps achievementJudge at its default.
            if (item.ID > 1000 && item.ID < 2000)
            {
                GameDataController.dicOnHookMultipleForQualifying.Add(item.ID, item);
            }
            else if (item.ID > 2000 && item.ID < 3000)
            {
                GameDataController.listOnHookMultipleForAchievement.Add(item);
            }

        }

    }
    /// <summary>
    /// 匹配等级数据内容（给等级双向链表赋值）
    /// </summary>
    private void MatchOnHookItemLvData()
    {
        //为了便捷更新升级资产的UI文本的需求 暂时需要操作数据
        //给资产等级对象双向链表赋值
        for (int i = 0; i < GameDataController.listOnHookItemLvData.Count; i++)
        {
            // Turns the level list into a doubly linked chain. Entry 0 gets only a next link, the
            // last entry only a former link, and each entry between gets both. With levels A, B
            // and C: A.next is B, B.former is A, B.next is C, and C.former is B. Entry 0 reads
            // index 1, so the list is expected to hold at least two levels.
            OnHookItemLvData tmpItem = GameDataController.listOnHookItemLvData[i];
            if (i == 0)
            {
                tmpItem.nextLvData = GameDataController.listOnHookItemLvData[i + 1];
                continue;
            }
            if (i == GameDataController.listOnHookItemLvData.Count - 1)
            {
                tmpItem.formerLvData= GameDataController.listOnHookItemLvData[i - 1];
                continue;
            }
            tmpItem.formerLvData = GameDataController.listOnHookItemLvData[i - 1];
            tmpItem.nextLvData = GameDataController.listOnHookItemLvData[i + 1];
        }

    }
    /// <summary>
    /// 匹配关卡与资产的数据
    /// </summary>
    private void MatchOnHookCheckPointItem()
    {

        //先给当前关卡的资产列表赋值
        foreach (var item in GameDataController.listOnHookItemSaveData)
        {
            // Groups items under their checkpoint. Each item's save data is appended, in item
            // table order, to the save data of the checkpoint whose type matches the item's.
            OnHookCheckPointSaveData data = GameDataController.dicOnHookCheckPointSaveData[item.checkPointType];
            data.listItemSaveData.Add(item);
        }

        //再给挂机关卡双向链表赋值（其他字段在UI面板初始化的时候赋值）
        for (int i=0; i < GameDataController.listOnHookCheckPoints.Count; i++)
        {
            // Each checkpoint gets a reference to the OnHook controller, then the same neighbour
            // linking as for item levels. The first checkpoint links only forward and the last
            // only backward, and the first reads index 1, so at least two checkpoints are
            // expected.
            OnHookCheckPoint tmpItem = GameDataController.listOnHookCheckPoints[i];
            tmpItem.m_OnHookController = GameDataController._instance.m_OnHookController;
            if (i == 0)
            {
                tmpItem.nextCheckPoint = GameDataController.listOnHookCheckPoints[i + 1];
                continue;
            }
            if (i == GameDataController.listOnHookCheckPoints.Count-1)
            {
                tmpItem.formerCheckPoint= GameDataController.listOnHookCheckPoints[i - 1];
                continue;
            }
            tmpItem.formerCheckPoint = GameDataController.listOnHookCheckPoints[i - 1];
            tmpItem.nextCheckPoint = GameDataController.listOnHookCheckPoints[i + 1];
        }

        //最后再给关卡存储数据赋值 先检查是否是首次在挂机界面 
        LocalSelfJsonData selfDataTmp = PlayerPrfsTools.PlayData;
        // An empty saved checkpoint list means the player has no idle progress yet.
        // WriteOnHookCheckPointData then stores the freshly built data, and nothing is copied back
        // from the save.
        if (selfDataTmp.m_OnHookState.listCheckPoints.Count == 0)
        {
            //首次在挂机界面 写入本地所有关卡数据+初始化管理器数据（在存储函数内完成初始化）
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData(selfDataTmp);
        }
        else
        {
            // Test switch: replaces the saved manager state with a new empty one and writes the
            // data, then the normal restore below still runs.
            if (GameDataController._instance.m_OnHookController.tag_testResetManagerState)
            {
                selfDataTmp.m_OnHookManagerState = new OnHookManagerState();
                PlayerPrfsTools.Instance.WriteOnHookCheckPointData(selfDataTmp);
            }
            // Test switch: writes the current data and returns at once. Saved progress is not
            // copied in, and the multiplier and ad income timers at the end of this method are
            // left untouched.
            if (GameDataController._instance.m_OnHookController.tag_testFirstInOnHook)
            {
                PlayerPrfsTools.Instance.WriteOnHookCheckPointData(selfDataTmp);
                return;
            }

            //不是首次在挂机界面 遍历赋值
            foreach (var item in selfDataTmp.m_OnHookState.listCheckPoints)
            {
                // Saved checkpoints and items are found by type and by ID in the dictionaries
                // filled by the loaders, so every saved key is expected to still exist in the
                // current tables.
                OnHookCheckPointSaveData checkPointTmp = GameDataController.dicOnHookCheckPointSaveData[item.checkPointType];
                checkPointTmp.tag_unlock = item.tag_unlock;
                checkPointTmp.income = item.income;
                checkPointTmp.AllIncome = item.AllIncome;
                checkPointTmp.checkPointState = item.checkPointState;
                checkPointTmp.formerLight = item.formerLight;
                checkPointTmp.tag_showUnlockMoney = item.tag_showUnlockMoney;

                // Only player progress is copied back: unlock flags, levels, managers and timers.
                // The fields that came from the CSV row stay as the loaders set them.
                foreach (var item2 in item.listItemSaveData)
                {
                    OnHookItemSaveData itemTmp = GameDataController.dicOnHookItemSaveData[item2.ID];
                    itemTmp.tag_unlock = item2.tag_unlock;
                    itemTmp.curLv = item2.curLv;
                    itemTmp.manager1 = item2.manager1;
                    itemTmp.manager2 = item2.manager2;
                    itemTmp.manager3 = item2.manager3;
                    itemTmp.tag_hasManager = item2.tag_hasManager;

                    itemTmp.surplusSec = item2.surplusSec;
                    itemTmp.countDownMul = item2.countDownMul;
                    itemTmp.soloAdditionMul = item2.soloAdditionMul;
                }
            }
        }

        // Both timers are restored from the save on every path that reaches here. A multiplier
        // surplus above 0 means the multiplier is still running, so tag_timeOver is false; 0 or
        // less marks it as over. For example, 120 gives false, and 0 gives true.
        GameDataController._instance.m_OnHookController.m_OnHookMulTime.MulTimeSurplus = selfDataTmp.onHookMulTimeSurplus;
        GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.TimeSurplus= selfDataTmp.onHookADIncomeTimeSurplus;
        if (GameDataController._instance.m_OnHookController.m_OnHookMulTime.MulTimeSurplus > 0)
        {
            GameDataController._instance.m_OnHookController.m_OnHookMulTime.tag_timeOver = false;
        }
        else
        {
            GameDataController._instance.m_OnHookController.m_OnHookMulTime.tag_timeOver = true;
        }

    }
    /// <summary>
    /// 通过序号获取关卡类型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private OnHookCheckPoint_Type GetCheckPointType(int id)
    {
        // Maps table numbers 1 to 11 to CheckPoint1 through CheckPoint11. Any other value,
        // including 0 or 12, returns None.
        OnHookCheckPoint_Type tmp = OnHookCheckPoint_Type.None;
        switch (id)
        {
            case 1:
                tmp = OnHookCheckPoint_Type.CheckPoint1;
                break;
            case 2:
                tmp = OnHookCheckPoint_Type.CheckPoint2;
                break;
            case 3:
                tmp = OnHookCheckPoint_Type.CheckPoint3;
                break;
            case 4:
                tmp = OnHookCheckPoint_Type.CheckPoint4;
                break;
            case 5:
                tmp = OnHookCheckPoint_Type.CheckPoint5;
                break;
            case 6:
                tmp = OnHookCheckPoint_Type.CheckPoint6;
                break;
            case 7:
                tmp = OnHookCheckPoint_Type.CheckPoint7;
                break;
            case 8:
                tmp = OnHookCheckPoint_Type.CheckPoint8;
                break;
            case 9:
                tmp = OnHookCheckPoint_Type.CheckPoint9;
                break;
            case 10:
                tmp = OnHookCheckPoint_Type.CheckPoint10;
                break;
            case 11:
                tmp = OnHookCheckPoint_Type.CheckPoint11;
                break;
            default:
                break;
        }
        return tmp;
    }

    /// <summary>
    /// 加载外汇交易数据
    /// </summary>
    private void LoadFTradeAreaData()
    {
        // The area type comes from the row ID. The dictionary is keyed by that type, so each ID
        // from 1001 to 1008 may appear once. An ID outside that range maps to None, which can be
        // added only once.
        ReadeData_CSV.GetInstance().LoadFile("FTrade_area_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            BBC_FTradeAreaData tmpData = new BBC_FTradeAreaData();
            tmpData.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            tmpData.areaType = GetAreaType(tmpData.ID);
            tmpData.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            tmpData.upRate_default=ReadeData_CSV.GetInstance().GetFloat(i, 2);
            // The rise-rate bounds are read as ints, while the default rise rate in column 2 is a
            // float. The market share default and its coefficient are longs.
            tmpData.upRate_min = ReadeData_CSV.GetInstance().GetInt(i, 3);
            tmpData.upRate_max = ReadeData_CSV.GetInstance().GetInt(i, 4);
            tmpData.marketShare_default = ReadeData_CSV.GetInstance().GetLong(i, 5);
            tmpData.marketShare_coefficient = ReadeData_CSV.GetInstance().GetLong(i, 6);
            tmpData.competition_default = ReadeData_CSV.GetInstance().GetInt(i, 7);
            
            GameDataController.BBC_FTradeAreaData_data.Add(tmpData.areaType, tmpData);
        }
    }

    /// <summary>
    /// 加载外汇交易资产流转数据
    /// </summary>
    private void LoadFTradeAssetStreamData()
    {
        ReadeData_CSV.GetInstance().LoadFile("FTrade_assetStream_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            BBC_FTradeAssetStreamData tmpData = new BBC_FTradeAssetStreamData();
            tmpData.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            // Rows stay in table order in a list, each pairing a rise-rate difference with the
            // rate at which assets flow out.
            tmpData.upRateDifference= ReadeData_CSV.GetInstance().GetDouble(i, 1);
            tmpData.assetOutRate = ReadeData_CSV.GetInstance().GetDouble(i, 2);
            GameDataController.BBC_FTradeAssetStreamData_data.Add(tmpData);
        }
    }

    /// <summary>
    /// 加载外汇交易窝边刀评论数据
    /// </summary>
    private void LoadFTradeRemarkData()
    {
        ReadeData_CSV.GetInstance().LoadFile("FTrade_marketShareChangeRemark");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            BBC_FTradeMarketShareChangeRemark tmpData = new BBC_FTradeMarketShareChangeRemark();
            tmpData.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);         
            tmpData.money_default = ReadeData_CSV.GetInstance().GetLong(i, 1); 
            tmpData.money_coefficient = ReadeData_CSV.GetInstance().GetLong(i, 2);
            // The money threshold is the product of the two long columns, computed once at load.
            // For example, 5 and 1000 give 5000.
            tmpData.money = tmpData.money_default* tmpData.money_coefficient;
            tmpData.remark = ReadeData_CSV.GetInstance().GetString(i, 3);
            GameDataController.BBC_FTradeRemarkData_data.Add(tmpData);
        }
    }
    /// <summary>
    /// 通过序号获取担任区域类型
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    private AreaType GetAreaType(int ID)
    {
        // Maps the eight area IDs 1001 to 1008 to their area types; any other ID returns None.
        AreaType tmp = AreaType.None;
        switch (ID)
        {
            case 1001:
                tmp = AreaType.NorthAmerica;
                break;
            case 1002:
                tmp = AreaType.SouthAmerica;
                break;
            case 1003:
                tmp = AreaType.European;
                break;
            case 1004:
                tmp = AreaType.Africa;
                break;
            case 1005:
                tmp = AreaType.MiddleEast;
                break;
            case 1006:
                tmp = AreaType.Asia;
                break;
            case 1007:
                tmp = AreaType.SoutheastAsia;
                break;
            case 1008:
                tmp = AreaType.Australia;
                break;
            default:
                break;
        }
        return tmp;
    }

    /// <summary>
    /// 加载全网血脉姓名数据
    /// </summary>
    private void LoadQualifyingNameData()
    {
        ReadeData_CSV.GetInstance().LoadFile("QualifyingName_data");

        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            int ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            string lastName = ReadeData_CSV.GetInstance().GetString(i, 1);
            string firstName = ReadeData_CSV.GetInstance().GetString(i, 2);
            string provinceName = ReadeData_CSV.GetInstance().GetString(i, 3);

            // The three name columns fill three independent lists. Last names come only from rows
            // with ID up to 1300. First and province names are taken from any row whose cell is
            // non-empty, so those columns can be longer or shorter than the last-name column.
            if(ID <= 1300)
            {
                GameDataController.QualifyingPersonLastName_Data.Add(lastName);
            }

            if(firstName != string.Empty)
            {
                GameDataController.QualifyingPersonFirstName_Data.Add(firstName);
            }

            if(provinceName != string.Empty)
            {
                GameDataController.QualifyingProvinceName_Data.Add(provinceName);
            }
        }
    }

    /// <summary>
    /// 加载全网血脉等级数据
    /// </summary>
    private void LoadQualifyingLevelData()
    {
        QualifyingBigLevel bLevelItem = null;
        ReadeData_CSV.GetInstance().LoadFile("QualifyingGrade_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            string bigNameTmp = ReadeData_CSV.GetInstance().GetString(i, 1);
            // The table is grouped. A row with a big-level name in column 1 starts a new
            // QualifyingBigLevel, and that row plus every following row with an empty name become
            // its small levels. bLevelItem carries the current group across iterations, so the
            // first data row is expected to have a name.
            if (bigNameTmp != string.Empty)
            {
                //实例化大等级
                bLevelItem = new QualifyingBigLevel();
                bLevelItem.Name= bigNameTmp;

                bLevelItem.bigLevel = GetBigLevel(ReadeData_CSV.GetInstance().GetInt(i, 2));

                bLevelItem.lowestPoint = ReadeData_CSV.GetInstance().GetInt(i, 6);

                bLevelItem.iconName = ReadeData_CSV.GetInstance().GetString(i, 7);

                bLevelItem.msgTitleTableName = ReadeData_CSV.GetInstance().GetString(i, 10);

                bLevelItem.bgNameLU = ReadeData_CSV.GetInstance().GetString(i, 11);
                bLevelItem.bgNameLD = ReadeData_CSV.GetInstance().GetString(i, 12);
                bLevelItem.bgNameRU = ReadeData_CSV.GetInstance().GetString(i, 13);
                bLevelItem.bgNameRD = ReadeData_CSV.GetInstance().GetString(i, 14);
            }
            //实例化小等级
            QualifyingSmallLevel sLevelItem = new QualifyingSmallLevel();
            sLevelItem.ID= ReadeData_CSV.GetInstance().GetInt(i, 0);
            sLevelItem.fatherLevel = bLevelItem;
            sLevelItem.Name = ReadeData_CSV.GetInstance().GetString(i, 3);
            sLevelItem.smallLevel = GetSmallLevel(ReadeData_CSV.GetInstance().GetInt(i, 4));
            sLevelItem.ProgressPoint = ReadeData_CSV.GetInstance().GetInt(i, 5);
            // Column 6 serves twice: as the big level's lowest point on a naming row, and as each
            // small level's own point on every row.
            sLevelItem.selfLevelPoint = ReadeData_CSV.GetInstance().GetInt(i, 6);

            sLevelItem.iconName= ReadeData_CSV.GetInstance().GetString(i, 8);
            sLevelItem.sharePicName = ReadeData_CSV.GetInstance().GetString(i, 9);

            bLevelItem.listSmallLevel.Add(sLevelItem);
            GameDataController.listSmallLevel.Add(sLevelItem);
            GameDataController.dicSmallLevel.Add(sLevelItem.ID,sLevelItem);
            // A big level is registered in the dictionary once, when its first small level is
            // added. Later small levels only join its listSmallLevel, which is the same object
            // stored in the dictionary.
            if (!GameDataController.dicQualifyingBigLevel.ContainsKey(bLevelItem.bigLevel))
            {
                GameDataController.dicQualifyingBigLevel.Add(bLevelItem.bigLevel, bLevelItem);
            }


        }
    }

    /// <summary>
    /// 加载全网血脉排名数据
    /// </summary>
    private void LoadQualifyingRankingData()
    {
        ReadeData_CSV.GetInstance().LoadFile("QualifyingRanking_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            QualifyingRankingData rankingItem = new QualifyingRankingData();
            rankingItem.ID= ReadeData_CSV.GetInstance().GetInt(i, 0);
            rankingItem.rankNum = ReadeData_CSV.GetInstance().GetInt(i, 1);
            rankingItem.changePoint = ReadeData_CSV.GetInstance().GetInt(i, 2);
            rankingItem.comment = ReadeData_CSV.GetInstance().GetString(i, 3);
            rankingItem.word = ReadeData_CSV.GetInstance().GetString(i, 4);
            rankingItem.talentPointRewardRate= ReadeData_CSV.GetInstance().GetFloat(i, 5);
            rankingItem.iconName = ReadeData_CSV.GetInstance().GetString(i, 6);

            rankingItem.qingtongProtect = ReadeData_CSV.GetInstance().GetInt(i, 7);
            rankingItem.baiyinProtect = ReadeData_CSV.GetInstance().GetInt(i, 8);

            // Keyed by the rank number in column 1, not by the row ID, so each rank number may
            // appear once.
            GameDataController.dicQualifyingRankingData.Add(rankingItem.rankNum, rankingItem);

        }
    }
    /// <summary>
    /// 加载竞争对手外号数据
    /// </summary>
    private void LoadQualifyingRivalCharacterData()
    {
        ReadeData_CSV.GetInstance().LoadFile("QualifyingRivalCharacter_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            QualifyingRivalCharacter rivalItem = new QualifyingRivalCharacter();
            rivalItem.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            rivalItem.levelName= ReadeData_CSV.GetInstance().GetString(i, 1);
            // Big and small level numbers in columns 2 and 3 go through the same mappings as the
            // level table, so 1 to 7 and 0 to 5 are the values that map to real levels.
            rivalItem.bigLv = GetBigLevel(ReadeData_CSV.GetInstance().GetInt(i, 2));
            rivalItem.smallLv = GetSmallLevel(ReadeData_CSV.GetInstance().GetInt(i, 3));
            rivalItem.initMoneyCoefficient = ReadeData_CSV.GetInstance().GetLong(i, 4);
            rivalItem.initMoneyMin = ReadeData_CSV.GetInstance().GetInt(i, 5);
            rivalItem.initMoneyMax = ReadeData_CSV.GetInstance().GetInt(i, 6);
            rivalItem.rushMin = ReadeData_CSV.GetInstance().GetFloat(i, 7);
            rivalItem.rushMax = ReadeData_CSV.GetInstance().GetFloat(i, 8);
            rivalItem.exRushMin = ReadeData_CSV.GetInstance().GetFloat(i, 9);
            rivalItem.exRushMax = ReadeData_CSV.GetInstance().GetFloat(i, 10);
            rivalItem.rushIncomeID= ReadeData_CSV.GetInstance().GetInt(i, 11);
            rivalItem.keepIncomeID= ReadeData_CSV.GetInstance().GetInt(i, 12);
            rivalItem.retiredMin= ReadeData_CSV.GetInstance().GetInt(i, 13);
            rivalItem.retiredMax= ReadeData_CSV.GetInstance().GetInt(i, 14);

            GameDataController.dicRivalCharacter.Add(rivalItem.ID, rivalItem);

        }
    }
    /// <summary>
    /// 加载竞争对手收益区间数据
    /// </summary>
    private void LoadQualifyingRivalIncomeRateData()
    {
        ReadeData_CSV.GetInstance().LoadFile("QualifyingRivalIncomeRate_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            QualifyingRivalIncomeRate scoreItem = new QualifyingRivalIncomeRate();
            scoreItem.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            scoreItem.rate1 = ReadeData_CSV.GetInstance().GetFloat(i, 1);
            scoreItem.incomeRateMin_rate1 = ReadeData_CSV.GetInstance().GetFloat(i, 2);
            scoreItem.incomeRateMax_rate1 = ReadeData_CSV.GetInstance().GetFloat(i, 3);
            scoreItem.rate2 = ReadeData_CSV.GetInstance().GetFloat(i, 4);
            scoreItem.incomeRateMin_rate2 = ReadeData_CSV.GetInstance().GetFloat(i, 5);
            scoreItem.incomeRateMax_rate2 = ReadeData_CSV.GetInstance().GetFloat(i, 6);
            scoreItem.rate3= ReadeData_CSV.GetInstance().GetFloat(i, 7);
            scoreItem.incomeRateMin_rate3 = ReadeData_CSV.GetInstance().GetFloat(i, 8);
            scoreItem.incomeRateMax_rate3 = ReadeData_CSV.GetInstance().GetFloat(i, 9);

            // Each row holds three bands. Each band is a rate plus its own minimum and maximum
            // income rate, all read as floats from columns 1 to 9.
            GameDataController.dicQualifyingRivalIncomeRateData.Add(scoreItem.ID, scoreItem);

        }
    }

    /// <summary>
    /// 加载全网血脉结算掉落数据
    /// </summary>
    private void LoadQualifyingRewardData()
    {
        // Cleared first, because Init may call this loader a second time.
        GameDataController.dicQualifyingRewardData.Clear();
        ReadeData_CSV.GetInstance().LoadFile("QualifyingReward_data");
        //使用数据 从第1行开始（第0行是信息头）
        LocalSelfJsonData selfData = PlayerPrfsTools.PlayData;
        // The gap between the controller's target season and the saved current season picks the
        // column. A gap of exactly 1 uses column 5; any other gap (0, 2 or negative) uses column
        // 6. For example, target 8 with saved 7 reads column 5, and saved 8 reads column 6.
        int differSeasonTmp = GameDataController._instance.m_QualifyingController.targetSeason - selfData.curSeason;
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            QualifyingRewardData levelItem = new QualifyingRewardData();
            levelItem.ID= ReadeData_CSV.GetInstance().GetInt(i, 0);

            //下面两个是写在一起的
            int iDetermine_1 = 5;
            int iDetermine_2 = 6;
            if (differSeasonTmp == 1)
            {
                levelItem.targetLvID = ReadeData_CSV.GetInstance().GetInt(i, iDetermine_1);
            }
            else
            {
                levelItem.targetLvID = ReadeData_CSV.GetInstance().GetInt(i, iDetermine_2);
            }

            // Assigned on every row, so the controller ends up with the value from the last row of
            // the table.
            GameDataController._instance.m_QualifyingController.wangzheMedalIconName_1= ReadeData_CSV.GetInstance().GetString(i, 7);



            GameDataController.dicQualifyingRewardData.Add(levelItem.ID, levelItem);

        }

    }
    /// <summary>
    /// 通过序号 获取大等级枚举
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private Qualifying_BigLevel GetBigLevel(int id)
    {
        // Numbers 1 to 7 map in order to the seven big levels; other numbers return None.
        Qualifying_BigLevel tmp = Qualifying_BigLevel.None;
        switch (id)
        {
            case 1:
                tmp = Qualifying_BigLevel.Qingtong;
                break;
            case 2:
                tmp = Qualifying_BigLevel.Baiyin;
                break;
            case 3:
                tmp = Qualifying_BigLevel.Huangjin;
                break;
            case 4:
                tmp = Qualifying_BigLevel.Bojin;
                break;
            case 5:
                tmp = Qualifying_BigLevel.Zuanshi;
                break;
            case 6:
                tmp = Qualifying_BigLevel.Zongshi;
                break;
            case 7:
                tmp = Qualifying_BigLevel.Wangzhe;
                break;
            default:
                break;
        }
        return tmp;
    }
    /// <summary>
    /// 通过序号 获取小等级枚举
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private Qualifying_SmallLevel GetSmallLevel(int id)
    {
        // 0 maps to Infinite, not to a numbered level. 1 to 5 map to Level1 through Level5, and
        // anything else returns None.
        Qualifying_SmallLevel tmp = Qualifying_SmallLevel.None;
        switch (id)
        {
            case 0:
                tmp = Qualifying_SmallLevel.Infinite;
                break;
            case 1:
                tmp = Qualifying_SmallLevel.Level1;
                break;
            case 2:
                tmp = Qualifying_SmallLevel.Level2;
                break;
            case 3:
                tmp = Qualifying_SmallLevel.Level3;
                break;
            case 4:
                tmp = Qualifying_SmallLevel.Level4;
                break;
            case 5:
                tmp = Qualifying_SmallLevel.Level5;
                break;
            default:
                break;
        }
        return tmp;
    }

    /// <summary>
    /// 读取钻石商品数据
    /// </summary>
    private void LoadStoreGoodsDiamond_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("StoreDiamond_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            StoreGoodsDiamondData diamondItem = new StoreGoodsDiamondData();
            diamondItem.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            diamondItem.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            diamondItem.fixedValue= ReadeData_CSV.GetInstance().GetInt(i, 2);
            diamondItem.exValue= ReadeData_CSV.GetInstance().GetInt(i, 3);
            diamondItem.cost= ReadeData_CSV.GetInstance().GetInt(i, 4);
            // Only the exact text "yes" in column 5 sets the corner-mark flag; any other text
            // leaves it at its default.
            if (ReadeData_CSV.GetInstance().GetString(i, 5) == "yes")
            {
                diamondItem.tag_showCornerMark=true;
            }
            diamondItem.strCornerMark= ReadeData_CSV.GetInstance().GetString(i, 6);
            diamondItem.iconName = ReadeData_CSV.GetInstance().GetString(i, 7);
            diamondItem.goodsCode = ReadeData_CSV.GetInstance().GetString(i, 8);
            GameDataController.StoreGoodsDiamond_Data.Add(diamondItem);

        }
    }
    /// <summary>
    /// 读取星图商品数据
    /// </summary>
    private void LoadStoreGoodsTalent_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("StoreTalent_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            StoreGoodsTalentData talentItem = new StoreGoodsTalentData();
            talentItem.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            talentItem.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            talentItem.fixedValue = ReadeData_CSV.GetInstance().GetInt(i, 2);
            talentItem.exValue = ReadeData_CSV.GetInstance().GetInt(i, 3);
            talentItem.cost = ReadeData_CSV.GetInstance().GetInt(i, 4);
            // Uses the same column layout as the diamond store table, from ID through goods code.
            if (ReadeData_CSV.GetInstance().GetString(i, 5) == "yes")
            {
                talentItem.tag_showCornerMark = true;
            }
            talentItem.strCornerMark = ReadeData_CSV.GetInstance().GetString(i, 6);
            talentItem.iconName = ReadeData_CSV.GetInstance().GetString(i, 7);
            talentItem.goodsCode = ReadeData_CSV.GetInstance().GetString(i, 8);
            GameDataController.StoreGoodsTalent_Data.Add(talentItem);

        }
    }


    /// <summary>
    /// 判断活动倾向
    /// </summary>
    /// <param name="sortName"></param>
    /// <returns></returns>
    CharactorSort JudgeSort(string sortName)
    {
        // Each category accepts both the simplified and the traditional spelling, so the same rule
        // serves either language's table. Unknown text returns None.
        switch (sortName)
        {
            case "调查":
            case "調查":
                return CharactorSort.Investigative;
            case "艺术":
            case "藝朮":
                return CharactorSort.Artistic;
            case "社会":
            case "社會":
                return CharactorSort.Social;
            case "企业家":
            case "企業家":
                return CharactorSort.Enterprising;
            case "传统":
            case "傳統":
                return CharactorSort.Conventional;
            case "实际":
            case "實際":
                return CharactorSort.Realistic;
            default:
                return (CharactorSort.None);
        }
    }

    /// <summary>
    /// 给工作对象添加不同的权重
    /// </summary>
    /// <param name="Job"></param>
    void AddWorkInGather(JobData job)
    {
        // Files the job into the category list of workAndCompanyChoose. A job with None goes into
        // no category list, but LoadJob_Data still adds it to Job_Data.
        switch (job.charactorSort)
        {
            case CharactorSort.None:
                break;
            case CharactorSort.Investigative:
                GameDataController.workAndCompanyChoose.investigativeJobs.Add(job);
                break;
            case CharactorSort.Artistic:
                GameDataController.workAndCompanyChoose.artisticJobs.Add(job);
                break;
            case CharactorSort.Social:
                GameDataController.workAndCompanyChoose.socialJobs.Add(job);
                break;
            case CharactorSort.Enterprising:
                GameDataController.workAndCompanyChoose.enterprisingJobs.Add(job);
                break;
            case CharactorSort.Conventional:
                GameDataController.workAndCompanyChoose.conventionalJobs.Add(job);
                break;
            case CharactorSort.Realistic:
                GameDataController.workAndCompanyChoose.realisticJobs.Add(job);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 判断企业状态
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    CompanyState JudgeCompanyState(String state)
    {
        // Accepts the company state text in both scripts; unknown text returns None.
        switch (state)
        {
            case "资产增长":
            case "資產增長":
                return CompanyState.Up;
            case "资产持平":
            case "資產持平":
                return CompanyState.Tie;
            case "资产缩小":
            case "資產縮小":
                return CompanyState.Down;
            case "破产":
            case "破產":
                return CompanyState.Break;
            default:
                return CompanyState.None;
        }
    }
    #endregion


    /// <summary>
    /// 加载语言数据
    /// </summary>
    void LoadLanguageData()
    {
        //加载语言包数据
        if (languageType == LanguageType.ChineseSimplified)
        {
            ReadeData_CSV.GetInstance().LoadFile("Language/Simplified/LanguageTextList", 2);
        }
        else if (languageType == LanguageType.ChineseTraditional)
        {
            ReadeData_CSV.GetInstance().LoadFile("Language/Traditional/LanguageTextList", 2);
        }
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            // A row enters the dictionary only when it has exactly two cells and a non-empty
            // value. A repeated key makes Add throw; the error is caught and logged with the row
            // index, and loading goes on with the earlier value kept.
            if (ReadeData_CSV.GetInstance().m_ArrayData[i].Length == 2 && ReadeData_CSV.GetInstance().m_ArrayData[i][1] != string.Empty)
            {
                try
                {
                    LanguagePackage.language.Add(ReadeData_CSV.GetInstance().m_ArrayData[i][0], ReadeData_CSV.GetInstance().m_ArrayData[i][1]);
                }
                catch (Exception)
                {
                    Debug.LogError("语言包表格中第" + i + "行附近的key有重复");
                }
            }
        }

        //加载BBC相关文本数据
        if (languageType == LanguageType.ChineseSimplified)
        {
            ReadeData_CSV.GetInstance().LoadFile("Language/Simplified/LanguageContent", 2);
        }
        else if (languageType == LanguageType.ChineseTraditional)
        {
            ReadeData_CSV.GetInstance().LoadFile("Language/Traditional/LanguageContent", 2);
        }
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            // Rows of this file are used by position, not by key. Data rows 1 to 8 fill eight
            // fixed text fields in that order, so inserting a row shifts every later text, and
            // rows past 8 are ignored.
            if(i == 1)
            {
                LanguagePackage.BBC_strContent_Android = ReadeData_CSV.GetInstance().m_ArrayData[i][1];
            }
            else if(i == 2)
            {
                LanguagePackage.BBC_strContent_IOS = ReadeData_CSV.GetInstance().m_ArrayData[i][1];
            }
            else if (i == 3)
            {
                LanguagePackage.introduce_text = ReadeData_CSV.GetInstance().m_ArrayData[i][1];
            }
            else if(i == 4)
            {
                LanguagePackage.strExplain = ReadeData_CSV.GetInstance().m_ArrayData[i][1];
            }
            else if (i == 5)
            {
                LanguagePackage.ChildExplain = ReadeData_CSV.GetInstance().m_ArrayData[i][1];
            }
            else if (i == 6)
            {
                LanguagePackage.HeirloomExplain = ReadeData_CSV.GetInstance().m_ArrayData[i][1];
            }
            else if (i == 7)
            {
                LanguagePackage.QualifyingExplain = ReadeData_CSV.GetInstance().m_ArrayData[i][1];
            }
            else if (i == 8)
            {
                LanguagePackage.OnHookExplain = ReadeData_CSV.GetInstance().m_ArrayData[i][1];
            }

        }
    }

    void LoadStartBusiness_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Child/StarBusiness_data");
        GameDataController.CompanyState_Data.Clear();
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            CompanyStateData companyState = new CompanyStateData();
            companyState.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            companyState.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            // The state is parsed from the name text in column 1. Rows are keyed by that state, so
            // the table holds at most one row per state.
            companyState.companyState = JudgeCompanyState(companyState.name);
            companyState.investigative = ReadeData_CSV.GetInstance().GetInt(i, 2);
            companyState.artistic = ReadeData_CSV.GetInstance().GetInt(i, 3);
            companyState.social = ReadeData_CSV.GetInstance().GetInt(i, 4);
            companyState.enterprising = ReadeData_CSV.GetInstance().GetInt(i, 5);
            companyState.conventional = ReadeData_CSV.GetInstance().GetInt(i, 6);
            companyState.realistic = ReadeData_CSV.GetInstance().GetInt(i, 7);
            companyState.min = ReadeData_CSV.GetInstance().GetInt(i, 8);
            companyState.max = ReadeData_CSV.GetInstance().GetInt(i, 9);
            GameDataController.CompanyState_Data.Add(companyState.companyState, companyState);
        }
    }

    void LoadChildName_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Child/ChildName_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            // Only column 1 is read; each row adds one child name.
            GameDataController.ChildName_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 1));
        }
    }

    void LoadSchool_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Child/SchoolCombinationName_data");
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            // Place names are taken from every row. The four school-kind columns may be shorter,
            // and empty cells are skipped, so each list gets only the filled cells of its column.
            GameDataController.SchoolPlaceName_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 1));

            if (ReadeData_CSV.GetInstance().GetString(i, 2) != string.Empty)
            {
                GameDataController.KindergartenName_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 2));
            }

            if (ReadeData_CSV.GetInstance().GetString(i, 3) != string.Empty)
            {
                GameDataController.PrimarySchoolName_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 3));
            }

            if (ReadeData_CSV.GetInstance().GetString(i, 4) != string.Empty)
            {
                GameDataController.JuniorSchoolName_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 4));
            }

            if (ReadeData_CSV.GetInstance().GetString(i, 5) != string.Empty)
            {
                GameDataController.HighSchoolName_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 5));
            }
        }
    }

    void LoadJob_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Child/Job_data");
        GameDataController.Job_Data.Clear();
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            JobData job = new JobData();
            job.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            job.jobID = ReadeData_CSV.GetInstance().GetInt(i, 1);
            job.name = ReadeData_CSV.GetInstance().GetString(i, 2);
            // The interest category comes from the text in column 3 through JudgeSort. Six
            // interest values follow, then the min and max, the earning as a long and the level
            // value as a float.
            job.charactorSort = JudgeSort(ReadeData_CSV.GetInstance().GetString(i,3));
            job.investigative = ReadeData_CSV.GetInstance().GetInt(i, 4);
            job.artistic = ReadeData_CSV.GetInstance().GetInt(i, 5);
            job.social = ReadeData_CSV.GetInstance().GetInt(i, 6);
            job.enterprising = ReadeData_CSV.GetInstance().GetInt(i, 7);
            job.conventional = ReadeData_CSV.GetInstance().GetInt(i, 8);
            job.realistic = ReadeData_CSV.GetInstance().GetInt(i, 9);
            job.min = ReadeData_CSV.GetInstance().GetInt(i, 10);
            job.max = ReadeData_CSV.GetInstance().GetInt(i, 11);
            job.earning = ReadeData_CSV.GetInstance().GetLong(i, 12);
            job.levelValue= ReadeData_CSV.GetInstance().GetFloat(i, 13);

            // The job is filed into its category list before it is added to the full list.
            AddWorkInGather(job);

            GameDataController.Job_Data.Add(job);
        }
    }

    void LoadCharacter_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Child/Character_data");
        GameDataController.Character_Datas.Clear();
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            CharacterData characterData = new CharacterData();

            characterData.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            characterData.itemID = ReadeData_CSV.GetInstance().GetInt(i, 1);
            characterData.name = ReadeData_CSV.GetInstance().GetString(i, 2);
            characterData.init_investigative = ReadeData_CSV.GetInstance().GetFloat(i, 3);
            characterData.init_artistic = ReadeData_CSV.GetInstance().GetFloat(i, 4);
            characterData.init_social = ReadeData_CSV.GetInstance().GetFloat(i, 5);
            characterData.init_enterprising = ReadeData_CSV.GetInstance().GetFloat(i, 6);
            characterData.init_conventional= ReadeData_CSV.GetInstance().GetFloat(i, 7);
            characterData.init_realistic= ReadeData_CSV.GetInstance().GetFloat(i, 8);

            // Columns 9 to 14 each hold an operator character followed by a number. The first
            // character becomes the calculation symbol, and the rest is parsed as a float. For
            // example, "+1.5" gives '+' and 1.5, and "*2" gives '*' and 2. Each cell needs at
            // least one character, and the remainder must parse as a number.
            string cal_symbol_investigativeP = ReadeData_CSV.GetInstance().GetString(i, 9);
            string cal_symbol_artisticP = ReadeData_CSV.GetInstance().GetString(i, 10);
            string cal_symbol_socialP = ReadeData_CSV.GetInstance().GetString(i, 11);
            string cal_symbol_enterprisingP = ReadeData_CSV.GetInstance().GetString(i, 12);
            string cal_symbol_conventionalP = ReadeData_CSV.GetInstance().GetString(i, 13);
            string cal_symbol_realisticP = ReadeData_CSV.GetInstance().GetString(i, 14);

            characterData.cal_symbol_investigative= cal_symbol_investigativeP[0];
            characterData.cal_symbol_artistic = cal_symbol_artisticP[0];
            characterData.cal_symbol_social = cal_symbol_socialP[0];
            characterData.cal_symbol_enterprising = cal_symbol_enterprisingP[0];
            characterData.cal_symbol_conventional = cal_symbol_conventionalP[0];
            characterData.cal_symbol_realistic = cal_symbol_realisticP[0];

            string tmp1 = cal_symbol_investigativeP.Substring(1, cal_symbol_investigativeP.Length - 1);
            string tmp2 = cal_symbol_artisticP.Substring(1, cal_symbol_artisticP.Length - 1);
            string tmp3 = cal_symbol_socialP.Substring(1, cal_symbol_socialP.Length - 1);
            string tmp4 = cal_symbol_enterprisingP.Substring(1, cal_symbol_enterprisingP.Length - 1);
            string tmp5 = cal_symbol_conventionalP.Substring(1, cal_symbol_conventionalP.Length - 1);
            string tmp6 = cal_symbol_realisticP.Substring(1, cal_symbol_realisticP.Length - 1);

            characterData.cg_investigative = Convert.ToSingle(tmp1);
            characterData.cg_artistic= Convert.ToSingle(tmp2);
            characterData.cg_social = Convert.ToSingle(tmp3);
            characterData.cg_enterprising = Convert.ToSingle(tmp4);
            characterData.cg_conventional = Convert.ToSingle(tmp5);
            characterData.cg_realistic = Convert.ToSingle(tmp6);

            // Keyed by itemID from column 1, not by the row ID.
            GameDataController.Character_Datas.Add(characterData.itemID, characterData);
        }
    }
    void LoadCompanyName_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Child/CompanyCombinationName_data");
        GameDataController.CompanyPlaceName_Data.Clear();
        GameDataController.CompanyMidName_Data.Clear();
        GameDataController.CompanyIndustryName_Data.Clear();
        GameDataController.CompanySortName_Data.Clear();
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            // Column 0 routes each name. Above 1000 up to 2000 are place names. Any other ID below
            // 3001 is a middle name. 3001 to 4000 become industry names with a category from
            // column 2. 4001 or more are sort names. The ID is parsed again for each test.
            if (ReadeData_CSV.GetInstance().GetInt(i, 0) > 1000 && ReadeData_CSV.GetInstance().GetInt(i, 0) < 2001)
            {
                GameDataController.CompanyPlaceName_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 1));
            }
            else if (ReadeData_CSV.GetInstance().GetInt(i, 0) < 3001)
            {
                GameDataController.CompanyMidName_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 1));
            }
            else if (ReadeData_CSV.GetInstance().GetInt(i, 0) < 4001)
            {
                CompanyNameData data = new CompanyNameData();
                data.name = ReadeData_CSV.GetInstance().GetString(i, 1);
                data.charactorSort = JudgeSort(ReadeData_CSV.GetInstance().GetString(i, 2));
                GameDataController.CompanyIndustryName_Data.Add(data);
            }
            else if (ReadeData_CSV.GetInstance().GetInt(i, 0) >= 4001)
            {
                GameDataController.CompanySortName_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 1));
            }
        }
    }

    void LoadDomesticUniversity_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Child/DomesticUniversity_data");
        GameDataController.DomesticUniversity_Data.Clear();
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            SchoolData data = new SchoolData();
            data.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            data.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            // Domestic and foreign university rows share one layout: entrance grade, six interest
            // values, then min and max.
            data.entranceGrade = ReadeData_CSV.GetInstance().GetInt(i, 2);
            data.investigative = ReadeData_CSV.GetInstance().GetInt(i, 3);
            data.artistic = ReadeData_CSV.GetInstance().GetInt(i, 4);
            data.social = ReadeData_CSV.GetInstance().GetInt(i, 5);
            data.enterprising = ReadeData_CSV.GetInstance().GetInt(i, 6);
            data.conventional = ReadeData_CSV.GetInstance().GetInt(i, 7);
            data.realistic = ReadeData_CSV.GetInstance().GetInt(i, 8);
            data.min = ReadeData_CSV.GetInstance().GetInt(i, 9);
            data.max = ReadeData_CSV.GetInstance().GetInt(i, 10);

            GameDataController.DomesticUniversity_Data.Add(data);
        }
    }

    void LoadForeignUniversity_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Child/ForeignUniversity_data");
        GameDataController.ForeignUniversity_Data.Clear();
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            SchoolData data = new SchoolData();
            data.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            data.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            data.entranceGrade = ReadeData_CSV.GetInstance().GetInt(i, 2);
            data.investigative = ReadeData_CSV.GetInstance().GetInt(i, 3);
            data.artistic = ReadeData_CSV.GetInstance().GetInt(i, 4);
            data.social = ReadeData_CSV.GetInstance().GetInt(i, 5);
            data.enterprising = ReadeData_CSV.GetInstance().GetInt(i, 6);
            data.conventional = ReadeData_CSV.GetInstance().GetInt(i, 7);
            data.realistic = ReadeData_CSV.GetInstance().GetInt(i, 8);
            data.min = ReadeData_CSV.GetInstance().GetInt(i, 9);
            data.max = ReadeData_CSV.GetInstance().GetInt(i, 10);

            GameDataController.ForeignUniversity_Data.Add(data);
        }
    }

    void LoadGrowUp_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Child/GrowUp_data");
        GameDataController.GrowUp_Data.Clear();
        //使用数据 从第1行开始（第0行是信息头）
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            GrowUpData data = new GrowUpData();
            data.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            data.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            data.investigative = ReadeData_CSV.GetInstance().GetInt(i, 2);
            data.artistic = ReadeData_CSV.GetInstance().GetInt(i, 3);
            data.social = ReadeData_CSV.GetInstance().GetInt(i, 4);
            data.enterprising = ReadeData_CSV.GetInstance().GetInt(i, 5);
            data.conventional = ReadeData_CSV.GetInstance().GetInt(i, 6);
            data.realistic = ReadeData_CSV.GetInstance().GetInt(i, 7);
            data.min = ReadeData_CSV.GetInstance().GetInt(i, 8);
            data.max = ReadeData_CSV.GetInstance().GetInt(i, 9);
            // Every column is an int except the cost in column 10, which is read as a long.
            data.cost = ReadeData_CSV.GetInstance().GetLong(i, 10);

            GameDataController.GrowUp_Data.Add(data);
        }
    }
    /// <summary>
    /// 加载里程碑的数据
    /// </summary>
    void LoadChallengeData()
    {
        ReadeData_CSV.GetInstance().LoadFile("Challenge_data");
        GameDataController.Challenge_Item_Datas.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            ChallengeItem item = new ChallengeItem();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            item.name= ReadeData_CSV.GetInstance().GetString(i, 1);
            item.sort=ReadeData_CSV.GetInstance().GetString(i, 2);
            // The category enum is chosen from the ID text in column 0 (1001 to 1008). The sort
            // text in column 2 is kept only as a string.
            item.sortEnum = GetChallengeSort(ReadeData_CSV.GetInstance().GetString(i, 0));
            string tmpParaMin = ReadeData_CSV.GetInstance().GetString(i, 3);
            string tmpParaMax = ReadeData_CSV.GetInstance().GetString(i, 4);

            // The localized unit text found under tx_code_unitE is replaced by eight zeros before
            // parsing. A cell of 3 followed by that unit becomes "300000000" and parses to
            // 300000000. After the replacement, each cell has to be a whole number for
            // Convert.ToInt64.
            tmpParaMin= tmpParaMin.Replace(LanguageController.GetText("tx_code_unitE"), "00000000");
            tmpParaMax= tmpParaMax.Replace(LanguageController.GetText("tx_code_unitE"), "00000000");
            item.min = Convert.ToInt64(tmpParaMin);
            item.max= Convert.ToInt64(tmpParaMax);

            item.word = ReadeData_CSV.GetInstance().GetString(i, 6);

            GameDataController.Challenge_Item_Datas.Add(item);
        }
    }
    /// <summary>
    /// 给以有家族势力数据
    /// </summary>
    void LoadFamilyInfluenceItemData()
    {
        ReadeData_CSV.GetInstance().LoadFile("FamilyInfluence_data");
        GameDataController.FamilyInfluenceItem_Data.Clear();
        GameDataController.FamilyInfluence_DeleteLeaves_Datas.Clear();

        LocalSelfJsonData selfData = PlayerPrfsTools.PlayData;
        // Decodes the saved levels. When this yields null, FindFamilyInfluenceLeaf creates an
        // empty root through its ref parameter, and that root is what gets saved below.
        FamilyInfluenceItem_Root lr = JsonUtility.FromJson<FamilyInfluenceItem_Root>(selfData.familyInfItemCurLevel);

        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            FamilyInfluenceItem item = new FamilyInfluenceItem();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            item.markID = ReadeData_CSV.GetInstance().GetInt(i, 1);
            item.property= ReadeData_CSV.GetInstance().GetString(i, 2);
            item.logic = ReadeData_CSV.GetInstance().GetString(i, 3);
            item.name= ReadeData_CSV.GetInstance().GetString(i, 4);
            item.cost= ReadeData_CSV.GetInstance().GetInt(i, 5);
            item.iconName= ReadeData_CSV.GetInstance().GetString(i, 6);
            item.treeID= ReadeData_CSV.GetInstance().GetInt(i, 7);

            // "yes" in column 8 marks an item tied to a partner, whose ID is read from column 9.
            // Other rows leave fereID at its default.
            if (ReadeData_CSV.GetInstance().GetString(i, 8) == "yes")
            {
                item.tag_isFere=true;
                item.fereID = ReadeData_CSV.GetInstance().GetInt(i, 9);
            }

            item.spDefaultBg = m_FamilyInfluenceController.spDefaultBg;
            item.spActivetBg = m_FamilyInfluenceController.spActivetBg;

            // Looks up the saved level by markID. A mark with no saved entry is added at level 0,
            // so a new table row starts unlevelled.
            FamilyInfluenceItem_leaf leaf = FindFamilyInfluenceLeaf(ref lr, item.markID);
            item.curLevel = leaf.curLevel;

            // IDs up to 1000 go to a separate list of deleted leaves; the rest form the live item
            // list.
            if (item.ID < 1001)
            {
                GameDataController.FamilyInfluence_DeleteLeaves_Datas.Add(item);
            }
            else
            {
                GameDataController.FamilyInfluenceItem_Data.Add(item);
            }
        }

        // Flags the last live item. This expects at least one row with ID 1001 or more.
        GameDataController.FamilyInfluenceItem_Data[GameDataController.FamilyInfluenceItem_Data.Count - 1].tag_lastOne = true;

        // The root, now including any leaves added above, is written back, so the save covers
        // every mark in the table.
        selfData.familyInfItemCurLevel = JsonUtility.ToJson(lr);
        PlayerPrfsTools.Instance.SaveUserData(selfData);

        // Runs after the save, once every live item carries its restored level.
        m_FamilyInfluenceController.ReturnPoint();
    }

    /// <summary>
    /// 在家族势力的列表里面找寻指定序号的叶子，如果找不到，就加入一个新的
    /// </summary>
    /// <param name="lr"></param>
    /// <param name="targetLeafID"></param>
    /// <returns></returns>
    public static FamilyInfluenceItem_leaf FindFamilyInfluenceLeaf(ref FamilyInfluenceItem_Root lr, int targetLeafID)
    {
        // lr is passed by ref, so a null root is replaced with an empty one and the caller's
        // variable sees it.
        if (lr == null)
        {
            lr = new FamilyInfluenceItem_Root();
            lr.listAllLeaves = new List<FamilyInfluenceItem_leaf>();
        }

        // A linear search by leafID. If the ID is absent, a level-0 leaf is appended to the root
        // and returned, so the result is never null.
        FamilyInfluenceItem_leaf leaf = MatchFamilyInfluenceLeaf(lr.listAllLeaves, targetLeafID);

        if (leaf == null)
        {
            leaf = new FamilyInfluenceItem_leaf();
            leaf.leafID = targetLeafID;
            leaf.curLevel = 0;
            lr.listAllLeaves.Add(leaf);
        }

        return leaf;
    }

    static FamilyInfluenceItem_leaf MatchFamilyInfluenceLeaf(List<FamilyInfluenceItem_leaf> listAllLeaves, int targetLeafID)
    {
        // Returns the first leaf with the ID, or null. Later leaves with the same ID are never
        // reached.
        foreach (var lf in listAllLeaves)
        {
            if (lf.leafID == targetLeafID)
            {
                return lf;
            }
        }
        return null;
    }



    /// <summary>
    /// 加载物品数据
    /// </summary>
    void LoadItemData()
    {
        ReadeData_CSV.GetInstance().LoadFile("item_data");
        // Item flags are set in three steps: the table supplies defaults, RefreshGoodsState
        // overlays the saved sell and unlock flags, and the lookup dictionaries are built from the
        // merged result.
        GameDataController.itemDatas.Clear();
        //使用用户状态数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            ItemData oneData = new ItemData();

            oneData.name = ReadeData_CSV.GetInstance().GetString(i, 0);
            oneData.price_max = ReadeData_CSV.GetInstance().GetInt(i, 1);
            oneData.price_min = ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.p_Normal = ReadeData_CSV.GetInstance().GetInt(i, 3);
            oneData.x_Normal = ReadeData_CSV.GetInstance().GetFloat(i, 4);
            oneData.p_Low = ReadeData_CSV.GetInstance().GetInt(i, 5);
            oneData.x_Low = ReadeData_CSV.GetInstance().GetFloat(i, 6);
            oneData.p_Height = ReadeData_CSV.GetInstance().GetInt(i, 7);
            oneData.x_Height = ReadeData_CSV.GetInstance().GetFloat(i, 8);
            oneData.low_Text = ReadeData_CSV.GetInstance().GetString(i, 9);
            oneData.height_Text = ReadeData_CSV.GetInstance().GetString(i, 10);

            // Only "no" in column 11 clears the default and unlock flags; any other text keeps
            // ItemData's own defaults.
            if (ReadeData_CSV.GetInstance().GetString(i, 11) == "no")
            {
                oneData.tag_default = false;
                oneData.tag_unlock = false;
            }

            oneData.ID = ReadeData_CSV.GetInstance().GetInt(i, 12);
            oneData.iconName = ReadeData_CSV.GetInstance().GetString(i, 13);
            oneData.txIntroduce = ReadeData_CSV.GetInstance().GetString(i, 14);

            // The enum is picked from the ID written as text. For example, 1004 gives Car.
            oneData.m_ItemName = RecognizeItemName(oneData.ID.ToString());

            GameDataController.itemDatas.Add(oneData);
        }


        RefreshGoodsState();

        // itemMidDatas gets only items that are both sold and unlocked, while itemSelectDatas gets
        // every item; both are keyed by ID. goodsCount then equals the size of the
        // sold-and-unlocked set.
        foreach (var item in GameDataController.itemDatas)
        {
            if (item.tag_sell && item.tag_unlock)
            {
                GameDataController.itemMidDatas.Add(item.ID, item);
            }
            GameDataController.itemSelectDatas.Add(item.ID, item);
        }

        GameDataController._instance.goodsCount = GameDataController.itemMidDatas.Count;
    }

    void RefreshGoodsState()
    {
        LocalSelfJsonData selfData = PlayerPrfsTools.PlayData;

        // Decodes the saved goods state, merges it into the loaded items and saves the merged
        // state back.
        GoodsStateList lr = JsonUtility.FromJson<GoodsStateList>(selfData.goodsState);

        // With no saved state, one entry is made per default item, marked sold and unlocked.
        // Non-default items get no entry here; the next loop adds them as locked and unsold.
        if (lr == null)
        {
            lr = new GoodsStateList();
            lr.listGoodsState = new List<GoodsState>();
            foreach (var item in GameDataController.itemDatas)
            {
                if (item.tag_default)
                {
                    //新的物品状态对象 
                    GoodsState newState = new GoodsState();
                    newState.leafID = item.ID;
                    newState.tag_sell = true;
                    newState.tag_unlock = true;

                    lr.listGoodsState.Add(newState);
                }

            }
        }

        foreach (var item in GameDataController.itemDatas)
        {
            // FindGoodsState adds an unsold, locked entry for any item the save does not know. So
            // an item newly added to the table ends with tag_sell and tag_unlock false until
            // something else changes them.
            GoodsState trueState = FindGoodsState(ref lr, item.ID);
            item.tag_sell = trueState.tag_sell;
            item.tag_unlock = trueState.tag_unlock;

        }

        // Written back, so the entries added above are stored in the save.
        selfData.goodsState = JsonUtility.ToJson(lr);
        PlayerPrfsTools.Instance.SaveUserData(selfData);
    }

    public static GoodsState FindGoodsState(ref GoodsStateList lr, int targetLeafID)
    {
        // Same pattern as the leaf lookups. The ref root is created when null, and a missing ID
        // gets a new entry, here unsold and locked, so the result is never null.
        if (lr == null)
        {
            lr = new GoodsStateList();
            lr.listGoodsState = new List<GoodsState>();
        }

        GoodsState leaf = MatchGoods(lr.listGoodsState, targetLeafID);

        if (leaf == null)
        {
            leaf = new GoodsState();
            leaf.leafID = targetLeafID;
            leaf.tag_sell = false;
            leaf.tag_unlock = false;
            lr.listGoodsState.Add(leaf);
        }

        return leaf;
    }

    static GoodsState MatchGoods(List<GoodsState> listAllLeaves, int targetID)
    {
        // Returns the first state with the ID, or null.
        foreach (var lf in listAllLeaves)
        {
            if (lf.leafID == targetID)
            {
                return lf;
            }
        }
        return null;
    }

    /// <summary>
    /// 加载行业数据
    /// </summary>
    void LoadIndustryData()
    {

        ReadeData_CSV.GetInstance().LoadFile("industry_data");
        GameDataController.IndustryDatas.Clear();
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            IndustryData oneData = new IndustryData();

            oneData.name = ReadeData_CSV.GetInstance().GetString(i, 0);
            oneData.income = ReadeData_CSV.GetInstance().GetFloat(i, 1);
            oneData.freezeTime = ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.basePrice = ReadeData_CSV.GetInstance().GetFloat(i, 3);
            oneData.stop_K = ReadeData_CSV.GetInstance().GetFloat(i, 4);
            oneData.sale_K = ReadeData_CSV.GetInstance().GetFloat(i, 5);
            oneData.start_K = ReadeData_CSV.GetInstance().GetFloat(i, 6);
            oneData.createCount = ReadeData_CSV.GetInstance().GetInt(i, 7);
            oneData.F_Min = ReadeData_CSV.GetInstance().GetFloat(i, 8);
            oneData.F_Max = ReadeData_CSV.GetInstance().GetFloat(i, 9);
            oneData.price_Min_K = ReadeData_CSV.GetInstance().GetFloat(i, 10);

            if (ReadeData_CSV.GetInstance().GetString(i, 11) == "no")
            {
                // Only "no" in column 11 hides the industry. The ID in column 12 picks the enum
                // through RecognizeIndustryName.
                oneData.tag_show = false;
            }
            oneData.ID = ReadeData_CSV.GetInstance().GetInt(i, 12);

            oneData.m_IndustryName = RecognizeIndustryName(oneData.ID.ToString());

            GameDataController.IndustryDatas.Add(oneData);
        }
    }

    ItemName RecognizeItemName(string ID)
    {
        ItemName destination = ItemName.BTC;

        // IDs 1001 to 1011 map to their item names. Any other ID falls back to Jade, the same
        // value as 1008.
        switch (ID)
        {
            case "1001":
                destination = ItemName.BTC;
                break;
            case "1002":
                destination = ItemName.Phone;
                break;
            case "1003":
                destination = ItemName.Goal;
                break;
            case "1004":
                destination = ItemName.Car;
                break;
            case "1005":
                destination = ItemName.White;
                break;
            case "1006":
                destination = ItemName.Seeds;
                break;
            case "1007":
                destination = ItemName.Domain;
                break;
            case "1008":
                destination = ItemName.Jade;
                break;
            case "1009":
                destination = ItemName.Gouliang;
                break;
            case "1010":
                destination = ItemName.Baobao;
                break;
            case "1011":
                destination = ItemName.Wanju;
                break;
            default:
                destination = ItemName.Jade;
                break;
        }

        return destination;
    }
    IndustryName RecognizeIndustryName(string ID)
    {
        IndustryName destination = IndustryName.Game;

        // IDs 1001 to 1008 map to the eight industries. Any other ID falls back to Game, the same
        // value as 1001.
        switch (ID)
        {
            case "1001":
                destination = IndustryName.Game;
                break;
            case "1002":
                destination = IndustryName.Estate;
                break;
            case "1003":
                destination = IndustryName.Elec;
                break;
            case "1004":
                destination = IndustryName.Drink;
                break;
            case "1005":
                destination = IndustryName.Online;
                break;
            case "1006":
                destination = IndustryName.ZhiYaoChang;
                break;
            case "1007":
                destination = IndustryName.XinPianChang;
                break;
            case "1008":
                destination = IndustryName.RenGongZhiNeng;
                break;
            default:
                destination = IndustryName.Game;
                break;
        }

        return destination;
    }

    /// <summary>
    /// 获取挑战数据分类
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    ChallengeSort GetChallengeSort(string ID)
    {
        ChallengeSort destination = ChallengeSort.None;

        // IDs 1001 to 1008 map to the eight challenge categories; any other ID returns None.
        switch (ID)
        {
            case "1001":
                destination = ChallengeSort.TotalMoney;
                break;
            case "1002":
                destination = ChallengeSort.Room;
                break;
            case "1003":
                destination = ChallengeSort.HouseValue;
                break;
            case "1004":
                destination = ChallengeSort.CompanyEarning;
                break;
            case "1005":
                destination = ChallengeSort.CompanyAsset;
                break;
            case "1006":
                destination = ChallengeSort.Reputation;
                break;
            case "1007":
                destination = ChallengeSort.BallTeamRank;
                break;
            case "1008":
                destination = ChallengeSort.BoxOfficeRank;
                break;
            default:
                destination = ChallengeSort.None;
                break;
        }

        return destination;
    }

        /// <summary>
        /// 获取同学分类
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        ClassmatesReunionSort GetClassmatesReunionSort(string ID)
    {
        ClassmatesReunionSort destination = ClassmatesReunionSort.None;

        // IDs 1001 to 1005 map to the five reunion categories; any other ID returns None.
        switch (ID)
        {
            case "1001":
                destination = ClassmatesReunionSort.TotalMoney;
                break;
            case "1002":
                destination = ClassmatesReunionSort.Health;
                break;
            case "1003":
                destination = ClassmatesReunionSort.Reputation;
                break;
            case "1004":
                destination = ClassmatesReunionSort.House;
                break;
            case "1005":
                destination = ClassmatesReunionSort.Car;
                break;
            default:
                destination = ClassmatesReunionSort.None;
                break;
        }

        return destination;
    }

    /// <summary>
    /// 加载传家宝数据
    /// </summary>
    void LoadHeirloomTreasureData()
    {

        ReadeData_CSV.GetInstance().LoadFile("heirloom_treasure_data");
        // Table rows are keyed by ID. Afterwards, a saved treasure list replaces the current list
        // outright, and only the highest-level icon name is refreshed from the table.
        GameDataController.m_HeirloomTreasureData.Clear();
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            HeirloomTreasureData oneData = new HeirloomTreasureData();

            oneData.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            oneData.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            oneData.cost = ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.skillName= ReadeData_CSV.GetInstance().GetString(i, 3);
            oneData.skillMsg= ReadeData_CSV.GetInstance().GetString(i, 4);
            oneData.introduction= ReadeData_CSV.GetInstance().GetString(i, 5);
            oneData.iconName = ReadeData_CSV.GetInstance().GetString(i, 6);
            oneData.iconName_HighestLv = ReadeData_CSV.GetInstance().GetString(i, 7);
            string tmpStr = ReadeData_CSV.GetInstance().GetString(i, 9);
            // Only "yes" in column 9 marks the treasure as a qualifying reward. Column 8 is not
            // read here.
            if (tmpStr== "yes")
            {
                oneData.tag_qualifyinReward = true;
            }
            
            GameDataController.m_HeirloomTreasureData.Add(oneData.ID,oneData);

            
        }

        //根据本地数据重新设置数据
        LocalSelfJsonData selfData = PlayerPrfsTools.PlayData;
        TreasureList hrl = selfData.heirloomState;
        // A save without a treasure list leaves m_curHeirloomTreasureData as it was.
        if (hrl.listTreasureState != null)
        {
            GameDataController.m_curHeirloomTreasureData = hrl.listTreasureState;

            foreach (HeirloomTreasureData item in GameDataController.m_curHeirloomTreasureData)
            {
                // If several saved treasures have tag_chose set, the last one in the list becomes
                // curTreasure. The icon refresh indexes the table by each saved ID, so every saved
                // treasure ID must still exist in the table.
                if (item.tag_chose)
                {
                    GameDataController._instance.m_HeirloomCtrl.curTreasure = item;
                }
                //重新设置一遍样式表（避免旧存档和修改配置导致的图标显示不对）
                item.iconName_HighestLv = GameDataController.m_HeirloomTreasureData[item.ID].iconName_HighestLv;
            }

            //把旧宝物数据更新到新数据结构上
            PlayerPrfsTools.Instance.WriteHeirloomTreasureData(null);
        }



        

    }

    /// <summary>
    /// 加载传家宝增幅消耗数据
    /// </summary>
    void LoadHeirloomStrengthenCostData()
    {

        ReadeData_CSV.GetInstance().LoadFile("heirloom_strengthenCost_data");
        GameDataController.m_HeirloomStrengthenCostData.Clear();
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            HeirloomStrengthenCostData oneData = new HeirloomStrengthenCostData();

            oneData.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            oneData.level = ReadeData_CSV.GetInstance().GetInt(i, 1);
            // Each row pairs a level with its talent and diamond costs. Rows stay in table order
            // in a list.
            oneData.talentCost= ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.diamondCost= ReadeData_CSV.GetInstance().GetInt(i, 3);

            GameDataController.m_HeirloomStrengthenCostData.Add(oneData);
        }
    }

    /// <summary>
    /// 加载传家宝属性数据
    /// </summary>
    void LoadHeirloomPropertyData()
    {

        ReadeData_CSV.GetInstance().LoadFile("heirloom_property_data");
        GameDataController.m_HeirloomPropertyData.Clear();
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            HeirloomPropertyData oneData = new HeirloomPropertyData();

            oneData.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);

            oneData.introduction= ReadeData_CSV.GetInstance().GetString(i, 1);
            oneData.copperMin = ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.copperMax= ReadeData_CSV.GetInstance().GetInt(i, 3);
            oneData.silverMin= ReadeData_CSV.GetInstance().GetInt(i, 4);
            oneData.silverMax= ReadeData_CSV.GetInstance().GetInt(i, 5);
            oneData.goldMin= ReadeData_CSV.GetInstance().GetInt(i, 6);
            oneData.goldMax= ReadeData_CSV.GetInstance().GetInt(i, 7);
            oneData.prefix= ReadeData_CSV.GetInstance().GetString(i, 8);
            oneData.suffix= ReadeData_CSV.GetInstance().GetString(i, 9);
            // The property type comes from the ID through GetHeirloomPropertySort. IDs outside
            // 1001 to 1008 give None and log a message.
            oneData.type = GetHeirloomPropertySort(oneData.ID);

            oneData.weight = ReadeData_CSV.GetInstance().GetInt(i, 10);

            
            oneData.coefficient = ReadeData_CSV.GetInstance().GetDouble(i, 11);

            // Builds a template with a {0} slot between prefix and suffix and a trailing newline.
            // Prefix "+" and suffix "%" give "+{0}%\n". The template is keyed by property type, so
            // each type can be added once.
            string strTmp = oneData.prefix + "{0}" + oneData.suffix + "\n";
            GameDataController.dicHeirloomPropertyPrefixAndsuffix.Add(oneData.type, strTmp);
            GameDataController.m_HeirloomPropertyData.Add(oneData);
        }
    }
    /// <summary>
    /// 加载闲置传家宝物品的权重数据
    /// </summary>
    void LoadHeirloomIdleAboutItemWeightData()
    {

        ReadeData_CSV.GetInstance().LoadFile("HeirloomIdleAboutItemWeight_data");
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            HeirloomIdleAboutItemWeightData oneData = new HeirloomIdleAboutItemWeightData();

            oneData.ID= ReadeData_CSV.GetInstance().GetInt(i, 0);
            oneData.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            oneData.relationID = ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.weight = ReadeData_CSV.GetInstance().GetFloat(i, 3);

            // Rows are split by ID range. 1001 to 1999 go to the car list and 2001 to 2999 to the
            // house list. 3001 to 3999 go to the company dictionary keyed by relationID, not by
            // ID. Rows outside these ranges are dropped.
            if (oneData.ID> 1000&& oneData.ID< 2000)
            {
                
                GameDataController.listHeirloomIdleAboutData_car.Add(oneData);
            }
            else if (oneData.ID > 2000 && oneData.ID < 3000)
            {
                
                GameDataController.listHeirloomIdleAboutData_house.Add(oneData);
            }
            else if (oneData.ID > 3000 && oneData.ID < 4000)
            {
                
                GameDataController.dicHeirloomIdleAboutData_company.Add(oneData.relationID, oneData);
            }
        }
    }
    HeirloomPropertyType GetHeirloomPropertySort(int id)
    {
        // IDs 1001 to 1008 map to the eight property types. Any other ID logs a message and
        // returns None.
        switch (id)
        {
            case 1001:
                return HeirloomPropertyType.TotalMoney;
            case 1002:
                return HeirloomPropertyType.Cash;
            case 1003:
                return HeirloomPropertyType.Health;
            case 1004:
                return HeirloomPropertyType.Reputation;
            case 1005:
                return HeirloomPropertyType.Room;

            case 1006:
                return HeirloomPropertyType.GambleRate;
            case 1007:
                return HeirloomPropertyType.CompanyEarningRate;
            case 1008:
                return HeirloomPropertyType.RollFereRate;
            default:
                Debug.Log("没有ID为" + id + "的宝物属性");
                return HeirloomPropertyType.None;
        }
    }
    /// <summary>
    /// 娱乐支出表格读取数据
    /// </summary>
    void LoadPayment_Recreation_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("payment_recreation_data");
        GameDataController.Payment_Recreation_Datas.Clear();
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            Payment_Recreation_Data oneData = new Payment_Recreation_Data();

            oneData.name = ReadeData_CSV.GetInstance().GetString(i, 0);
            // The money is read as a long, and reputation and health as ints, from columns 1 to 3.
            oneData.money = ReadeData_CSV.GetInstance().GetLong(i, 1);
            oneData.reputarion = ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.health = ReadeData_CSV.GetInstance().GetInt(i, 3);
            GameDataController.Payment_Recreation_Datas.Add(oneData);
        }
    }

    /// <summary>
    /// 购车表格读取数据
    /// </summary>
    void LoadPayment_Car_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("payment_car_data");
        GameDataController.Payment_Car_Datas.Clear();
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            Payment_Car_Data oneData = new Payment_Car_Data();

            oneData.name = ReadeData_CSV.GetInstance().GetString(i, 0);
            oneData.money = ReadeData_CSV.GetInstance().GetLong(i, 1);
            oneData.reputarion = ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.health = ReadeData_CSV.GetInstance().GetInt(i, 3);
            oneData.ranking = ReadeData_CSV.GetInstance().GetInt(i, 4);
            // Only "no" in column 5 hides the car. Columns 6 and 7 hold the child roll property
            // and the date success rate, and the ID comes late, in column 8.
            if (ReadeData_CSV.GetInstance().GetString(i, 5) == "no")
            {
                oneData.tag_show = false;
            }
            oneData.childRollProperty= ReadeData_CSV.GetInstance().GetInt(i, 6);
            oneData.dateSucceeRate= ReadeData_CSV.GetInstance().GetInt(i, 7);

            oneData.ID = ReadeData_CSV.GetInstance().GetInt(i, 8);
            oneData.iconName = ReadeData_CSV.GetInstance().GetString(i, 9);
            GameDataController.Payment_Car_Datas.Add(oneData);
        }
    }

    /// <summary>
    /// 购房表格读取数据
    /// </summary>
    void LoadPayment_DwellingHouse_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("payment_dwellingHouse_data");
        GameDataController.Payment_DwellingHouse_Datas.Clear();
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            Payment_DwellingHouse_Data oneData = new Payment_DwellingHouse_Data();

            oneData.name = ReadeData_CSV.GetInstance().GetString(i, 0);
            oneData.money = ReadeData_CSV.GetInstance().GetLong(i, 1);
            oneData.reputarion = ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.health = ReadeData_CSV.GetInstance().GetInt(i, 3);
            oneData.ranking = ReadeData_CSV.GetInstance().GetInt(i, 4);
            // Same layout as the car table, from name through icon name.
            if (ReadeData_CSV.GetInstance().GetString(i, 5) == "no")
            {
                oneData.tag_show = false;
            }
            oneData.childRollProperty = ReadeData_CSV.GetInstance().GetInt(i, 6);
            oneData.dateSucceeRate = ReadeData_CSV.GetInstance().GetInt(i, 7);

            oneData.ID = ReadeData_CSV.GetInstance().GetInt(i, 8);
            oneData.iconName = ReadeData_CSV.GetInstance().GetString(i, 9);
            GameDataController.Payment_DwellingHouse_Datas.Add(oneData);
        }
    }

    /// <summary>
    /// 慈善表格读取数据
    /// </summary>
    void LoadPayment_Donation_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("payment_donation_data");
        GameDataController.Payment_Donation_Datas.Clear();
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            Payment_Donation_Data oneData = new Payment_Donation_Data();

            oneData.name = ReadeData_CSV.GetInstance().GetString(i, 0);
            // Same four columns as the recreation table: name, money, reputation and health.
            oneData.money = ReadeData_CSV.GetInstance().GetLong(i, 1);
            oneData.reputarion = ReadeData_CSV.GetInstance().GetInt(i, 2);
            oneData.health = ReadeData_CSV.GetInstance().GetInt(i, 3);
            GameDataController.Payment_Donation_Datas.Add(oneData);
        }
    }

    void LoadPayment_EasterEgg_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("payment_easterEgg_data");
        GameDataController.ResearchData_List.Clear();
        //使用数据       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            Research_Data oneData = new Research_Data();

            oneData.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            oneData.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            oneData.money = ReadeData_CSV.GetInstance().GetLong(i, 2);
            oneData.reputarion = ReadeData_CSV.GetInstance().GetInt(i, 3);
            oneData.health = ReadeData_CSV.GetInstance().GetInt(i, 4);
            oneData.serverID = ReadeData_CSV.GetInstance().GetInt(i, 5);
            oneData.spritePath= ReadeData_CSV.GetInstance().GetString(i, 6);
            oneData.describe= ReadeData_CSV.GetInstance().GetString(i, 7);

            // Resources.Load returns null when no sprite is at the given path, so a wrong path
            // leaves spBtnBG null instead of stopping the load.
            oneData.spBtnBG = Resources.Load<Sprite>(oneData.spritePath);

            GameDataController.ResearchData_List.Add(oneData);
        }
    }

    /// <summary>
    /// 读取伴侣数据（把数据实例化）
    /// </summary>
    void LoadAppointment_Person_Data()
    {

        ReadeData_CSV.GetInstance().LoadFile("Appointment_Person_data");
        GameDataController.Appointment_Persons_Datas.Clear();
        //使用数据（索引从第一行开始）       
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            // The row with ID 1000 is not a partner. It only supplies nullFereOriginalWeight from
            // column 2, and the rest of the loop is skipped for it.
            if (ReadeData_CSV.GetInstance().GetInt(i, 0) == 1000)
            {
                //向管理器传递一个if索引和它的权重位置（该操作只在首行）
                GameDataController._instance.nullFereOriginalWeight = ReadeData_CSV.GetInstance().GetInt(i, 2);
                continue;
            }

            //实例化不同的伴侣对象      
            Appointment_Person nuwPb = ReturnAppointmentPersonType(ReadeData_CSV.GetInstance().GetInt(i, 0));
            
            //给伴侣对象结合卡片后推恋情赋值
            nuwPb.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            // ReturnAppointmentPersonType returns null for IDs outside its switch, so every other
            // row ID must be one of the listed partner IDs.
            nuwPb.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            nuwPb.appearWords = ReadeData_CSV.GetInstance().GetString(i, 2);
            // The appear-words cell doubles as the show flag. After trimming, the exact text
            // "default" shows the partner from the start; any other text hides it.
            if (ReadeData_CSV.GetInstance().GetString(i, 2).Trim() == "default")
            {
                nuwPb.tag_Show = true;
            }
            else
            {
                nuwPb.tag_Show = false;
            }
            
            nuwPb.afterMarriagePropertyWords= ReadeData_CSV.GetInstance().GetString(i, 4);
            nuwPb.rejectionWords = ReadeData_CSV.GetInstance().GetString(i, 5);
            nuwPb.afterMarriageWords = ReadeData_CSV.GetInstance().GetString(i, 6);
            nuwPb.AssociateCost = ReadeData_CSV.GetInstance().GetLong(i, 7);
            nuwPb.goodFeeling_Min =ReadeData_CSV.GetInstance().GetInt(i, 8);
            nuwPb.goodFeeling_Max= ReadeData_CSV.GetInstance().GetInt(i, 9);

            nuwPb.afterMarriage_Money = ReadeData_CSV.GetInstance().GetLong(i, 10);
            nuwPb.afterMarriage_Health = ReadeData_CSV.GetInstance().GetInt(i, 11);
            nuwPb.afterMarriage_Reputation = ReadeData_CSV.GetInstance().GetInt(i, 12);

            //想尝试读取一个图片试试
            nuwPb.strHeadSpritePath = ReadeData_CSV.GetInstance().GetString(i, 13);
            nuwPb.spHead = Resources.Load<Sprite>(nuwPb.strHeadSpritePath);
            //把本身读取进来的数据存储下来（后面结婚的时候要用）
            nuwPb.rollWeight = ReadeData_CSV.GetInstance().GetFloat(i, 14);

            //把对象存储于对象堆中（除三号决对象外的伴侣将自动存储于滚动库）
            if (nuwPb.rollWeight!= -1)
            {
                // A rollWeight of -1 keeps the partner out of both roll pools, and also out of the
                // family influence and OnHook pools, because those checks sit inside this branch.
                // For example, ID 3002 with weight 5 enters both roll lists and the family
                // influence list.
                GameDataController.Appointment_RollPersons_Datas.Add(nuwPb);
                GameDataController.Appointment_FactRollPersons_Datas.Add(nuwPb);
                //如果是家族势力的伴侣
                if (nuwPb.ID >= 3001 && nuwPb.ID < 4000)
                {
                    nuwPb.tag_BelongFamilyInfluence = true;
                    GameDataController.Appointment_FamilyInfluencePersons_Datas.Add(nuwPb);
                }
                //如果是挂机专属的伴侣
                if (nuwPb.ID >= 4001 && nuwPb.ID < 5000)
                {
                    nuwPb.tag_BelongOnHook =true;
                    GameDataController.Appointment_OnHookPersons_Datas.Add(nuwPb);
                }
            }
            
            //把相遇话语存储到对象堆里
            nuwPb.meetWords = ReadeData_CSV.GetInstance().GetString(i, 15);

            //把特征数据存储到对象堆里
            //性格
            for (int j = 16; j <26; j++)
            {
                // Ten character values from columns 16 to 25, appended in column order.
                nuwPb.listCharacterNum.Add(ReadeData_CSV.GetInstance().GetInt(i, j));
            }

            if (ReadeData_CSV.GetInstance().GetString(i, 26).Trim() == "yes")
            {
                nuwPb.tag_belongHeirloom = true;
            }

            // Both OnHook words are trimmed, while the other text columns are stored as read.
            nuwPb.onHookLockWord = ReadeData_CSV.GetInstance().GetString(i, 27).Trim();
            nuwPb.onHookUnlockWord = ReadeData_CSV.GetInstance().GetString(i, 28).Trim();

            //最后配置数据对象的数据内容实例化的时候就配置好
            GameDataController.Appointment_Persons_Datas.Add(nuwPb.ID, nuwPb);
        }
    }
    Appointment_Person ReturnAppointmentPersonType(int id) 
    {
        // Picks the Appointment_Person subclass by partner ID. 1001 to 1005, 2001 to 2009, 3001 to
        // 3003 and 4001 to 4009 are listed. Any other ID logs a message and returns null.
        switch (id)
        {
            case 1001:
                return new Appointment_Ps_CollegeBrother();
            case 1002:
                return new Appointment_Ps_HighSchoolClassFlower();
            case 1003:
                return new Appointment_Ps_JuniorSister();
            case 1004:
                return new Appointment_Ps_PrimarySchoolClassmates();
            case 1005:
                return new Appointment_Ps_BasketballCaptain();
            case 2001:
                return new Appointment_Ps_ThreeLineIdol();
            case 2002:
                return new Appointment_Ps_MaterialGirl();
            case 2003:
                return new Appointment_Ps_TheLandlord();
            case 2004:
                return new Appointment_Ps_NurseSister();
            case 2005:
                return new Appointment_Ps_BunnyGirl();
            case 2006:
                return new Appointment_Ps_ArtisticYoungPeople();
            case 2007:
                return new Appointment_Ps_EldestBrother();
            case 2008:
                return new Appointment_Ps_FinancialGiant();
            case 2009:
                return new Appointment_Ps_WelfareGoddess();
            case 3001:
                return new Appointment_Ps_SpicyTeacher();
            case 3002:
                return new Appointment_Ps_CoolPresident();
            case 3003:
                return new Appointment_Ps_ChessMan();
            case 4001:
                return new Appointment_Ps_Japanese();
            case 4002:
                return new Appointment_Ps_Indian();
            case 4003:
                return new Appointment_Ps_Saudi();
            case 4004:
                return new Appointment_Ps_Turks();
            case 4005:
                return new Appointment_Ps_British();
            case 4006:
                return new Appointment_Ps_French();
            case 4007:
                return new Appointment_Ps_SouthAfrican();
            case 4008:
                return new Appointment_Ps_Brazilian();
            case 4009:
                return new Appointment_Ps_American();
            
            default:
                Debug.Log("伴侣的里氏转换要写上哦！");
                return null;
        }
    }
    /// <summary>
    /// 读取成就数据
    /// </summary>
    void LoadAchievement_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("Achievement_data");
        GameDataController.Achievement_Item_Datas.Clear();
        GameDataController.Achievement_Item_Td_Datas.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            Achievement_Item item = new Achievement_Item();
            item.ID= ReadeData_CSV.GetInstance().GetInt(i, 0);
            item.name= ReadeData_CSV.GetInstance().GetString(i, 1);
            item.condition = ReadeData_CSV.GetInstance().GetString(i, 2);
            // Only "yes" in column 3 shows the condition; anything else hides it.
            if(ReadeData_CSV.GetInstance().GetString(i, 3)== "yes")
            {
                item.blShowCondition = true;
            }
            else
            {
                item.blShowCondition = false;
            }
            
            item.strNormalSpritePath = ReadeData_CSV.GetInstance().GetString(i, 4);
            item.strHighlightSpritePath = ReadeData_CSV.GetInstance().GetString(i, 5);

            GameDataController.Achievement_Item_Datas.Add(item.ID, item);
            // The same item object goes into both dictionaries, so a change made through one is
            // seen through the other.
            GameDataController.Achievement_Item_Td_Datas.Add(item.ID, item);
        }
    }

    /// <summary>
    /// 读取生病数据
    /// </summary>
    void LoadHealthData()
    {
        ReadeData_CSV.GetInstance().LoadFile("InHospitalRate_data");
        GameDataController.InHospitalRate_Datas.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            InHospitalRate item = new InHospitalRate();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            // Each row pairs a health value with a hospital rate, both ints. Rows stay in table
            // order.
            item.hp = ReadeData_CSV.GetInstance().GetInt(i, 1);
            item.rate = ReadeData_CSV.GetInstance().GetInt(i, 2);

            GameDataController.InHospitalRate_Datas.Add(item);
        }
    }
    /// <summary>
    /// 读取声望事件触发概率的数据
    /// </summary>
    void LoadTriggerReputarionEventRateData()
    {
        ReadeData_CSV.GetInstance().LoadFile("ReputationEvent_TriggerRate_data");
        GameDataController.ReputationEvent_TriggerRate_Datas.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            TriggerReputationEventRate item = new TriggerReputationEventRate();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            // Each row pairs a reputation value with a trigger rate, kept in table order.
            item.reputation = ReadeData_CSV.GetInstance().GetInt(i, 1);
            item.rate = ReadeData_CSV.GetInstance().GetInt(i, 2);
            GameDataController.ReputationEvent_TriggerRate_Datas.Add(item);
        }
    }

    /// <summary>
    /// 读取声望事件的数据
    /// </summary>
    void LoadReputarionEventData()
    {
        ReadeData_CSV.GetInstance().LoadFile("ReputationEvent_data");
        GameDataController.ReputationEvent_Datas.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            ReputationEvent item = new ReputationEvent();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            item.reputation = ReadeData_CSV.GetInstance().GetInt(i, 1);
            item.money = ReadeData_CSV.GetInstance().GetInt(i, 2);
            item.words = ReadeData_CSV.GetInstance().GetString(i, 3);

            GameDataController.ReputationEvent_Datas.Add(item);
        }
    }

    /// <summary>
    /// 读取基数数据
    /// </summary>
    void LoadBaseData()
    {
        ReadeData_CSV.GetInstance().LoadFile("BaseList_data");
        GameDataController.Base_Datas.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {

            // The key comes from column 0 and the value from column 2 as an untyped object; column
            // 1 is not read. InitBaseData runs after the loop, so it sees the full set.
            GameDataController.Base_Datas.Add(ReadeData_CSV.GetInstance().GetInt(i, 0), ReadeData_CSV.GetInstance().GetObject(i, 2));
        }

        //传递读取到的数据给对应的管理器
        GameDataController._instance.InitBaseData();

    }

    /// <summary>
    /// 读取BBC相关评论判断数据
    /// </summary>
    void LoadRemarkJudgeData()
    {
        ReadeData_CSV.GetInstance().LoadFile("Remark_Condition_data");
        GameDataController.Remark_TotalMoney_Datas.Clear();
        GameDataController.Remark_Health_Datas.Clear();
        GameDataController.Remark_Reputation_Datas.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            // Column 0 routes each threshold. 1001 to 1999 are total money thresholds read as
            // longs, and 2001 to 2999 are health thresholds. Every other ID, including 1000, 2000
            // and anything from 3000 up, is treated as a reputation threshold.
            if (ReadeData_CSV.GetInstance().GetInt(i, 0) >= 1001 && ReadeData_CSV.GetInstance().GetInt(i, 0) < 2000)
            {
                GameDataController.Remark_TotalMoney_Datas.Add(ReadeData_CSV.GetInstance().GetLong(i, 2));
            }
            else if (ReadeData_CSV.GetInstance().GetInt(i, 0) >= 2001 && ReadeData_CSV.GetInstance().GetInt(i, 0) < 3000)
            {
                GameDataController.Remark_Health_Datas.Add(ReadeData_CSV.GetInstance().GetInt(i, 2));
            }
            else
            {
                GameDataController.Remark_Reputation_Datas.Add(ReadeData_CSV.GetInstance().GetInt(i, 2));
            }
            
        }

    }
    void LoadRemarkContentData()
    {
        ReadeData_CSV.GetInstance().LoadFile("Remark_Content_data");
        GameDataController.Remark_Content_Datas.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            string str1 = string.Empty;

            // The key joins the three int cells as text; 1, 0 and 2 give "102". Column 4 holds the
            // remark text for that key.
            str1 = str1 + ReadeData_CSV.GetInstance().GetInt(i, 1) + ReadeData_CSV.GetInstance().GetInt(i, 2) + ReadeData_CSV.GetInstance().GetInt(i, 3);

            GameDataController.Remark_Content_Datas.Add(str1, ReadeData_CSV.GetInstance().GetString(i, 4));
          
        }

    }

    /// <summary>
    /// 读取声望事件触发概率的数据
    /// </summary>
    void LoadDailyEvent_ReputationTriggerRateData()
    {
       
        // The generic loaders take the table name, which also selects the target list through the
        // GetTarget methods.
        LoadDailyEvent_TriggerRateData("DailyEvent_Reputation_TriggerRate_data");

    }

    /// <summary>
    /// 读取声望事件的数据
    /// </summary>
    void LoadDailyEvent_ReputationContentData()
    {
        
        LoadDailyEvent_ContentData("DailyEvent_Reputation_Content_data");

    }

    //私有的方法+++++++++++++++++++++++++++++++++++++++++

    /// <summary>
    /// 获取指定的目标数据集
    /// </summary>
    /// <param name="TargetPart"></param>
    /// <returns></returns>
    private List<DailyEvent_Item> GetTargetContentList(string TargetPart)
    {
        // Only the reputation content table name is mapped to a list; other names return null.
        switch (TargetPart)
        {
            case "DailyEvent_Reputation_Content_data":
                return GameDataController.DailyEvent_Reputation_Content_Datas;
            default:
                return null;

        }
    }

    /// <summary>
    /// 获取指定的目标数据集
    /// </summary>
    /// <param name="TargetPart"></param>
    /// <returns></returns>
    private List<DailyEvent_TriggerRate> GetTargetTriggerRateList(string TargetPart)
    {
        // Only the reputation trigger-rate table name is mapped to a list; other names return
        // null.
        switch (TargetPart)
        {
            case "DailyEvent_Reputation_TriggerRate_data":
                return GameDataController.DailyEvent_Reputation_TriggerRate_Datas;
            default:
                return null;

        }
    }

    /// <summary>
    /// 读取日常事件的触发概率数据
    /// </summary>
    private void LoadDailyEvent_TriggerRateData(string TargetPart)
    {
        // Loads the named table, clears its target list and refills it from the rows just loaded.
        ReadeData_CSV.GetInstance().LoadFile(TargetPart);
        //获取目标集
        List<DailyEvent_TriggerRate> targetContentList = GetTargetTriggerRateList(TargetPart);
        //清空目标集
        targetContentList.Clear();
        //添加数据
        AddDailyEventTriggerData(targetContentList);
    }

    /// <summary>
    /// 读取日常事件的内容部分的数据
    /// </summary>
    private void LoadDailyEvent_ContentData(string TargetPart)
    {
        //载入数据
        ReadeData_CSV.GetInstance().LoadFile(TargetPart);
        //获取目标集
        List<DailyEvent_Item> targetContentList = GetTargetContentList(TargetPart);
        //清空目标集
        targetContentList.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            // One row describes a whole event: columns 0 to 3 give ID, name, property section and
            // roll weight; the yes side spans columns 4 to 24 and the no side columns 25 to 45.
            DailyEvent_Item item = new DailyEvent_Item();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            item.eventName =  ReadeData_CSV.GetInstance().GetString(i, 1);
            item.propertySection = ReadeData_CSV.GetInstance().GetInt(i, 2);
            item.rollWeight = ReadeData_CSV.GetInstance().GetInt(i, 3);
            item.yes_Content = ReadeData_CSV.GetInstance().GetString(i, 4);
            item.no_Content= ReadeData_CSV.GetInstance().GetString(i,25);
            //声明读取数据的缓冲数据
            DailyEvent_DefalutDataForChoiceAndResult cachaChoiceYes= new DailyEvent_DefalutDataForChoiceAndResult();
            DailyEvent_DefalutDataForChoiceAndResult cachaChoiceNo = new DailyEvent_DefalutDataForChoiceAndResult();
            DailyEvent_DefalutDataForChoiceAndResult cachaResultYesOne = new DailyEvent_DefalutDataForChoiceAndResult();
            DailyEvent_DefalutDataForChoiceAndResult cachaResultYesTwo = new DailyEvent_DefalutDataForChoiceAndResult();
            DailyEvent_DefalutDataForChoiceAndResult cachaResultNoOne = new DailyEvent_DefalutDataForChoiceAndResult();
            DailyEvent_DefalutDataForChoiceAndResult cachaResultNoTwo = new DailyEvent_DefalutDataForChoiceAndResult();


            //读取Choice开始

            cachaChoiceYes.name = "Yes";
            // The yes choice reads columns 4 to 7, then special words and ID from 8 and 9. Column
            // 4 is the same cell as yes_Content.
            cachaChoiceYes.txWords = ReadeData_CSV.GetInstance().GetString(i,4);
            cachaChoiceYes.money = ReadeData_CSV.GetInstance().GetLong(i, 5);
            cachaChoiceYes.reputation = ReadeData_CSV.GetInstance().GetInt(i, 6);
            cachaChoiceYes.health = ReadeData_CSV.GetInstance().GetInt(i, 7);

            //特殊语句的ID和文本寻找
            SetSpecialEventID(i, 8, cachaChoiceYes, TargetPart);

            cachaChoiceNo.name = "No";
            // The no choice mirrors the yes layout at columns 25 to 30. Column 25 is the same cell
            // as no_Content.
            cachaChoiceNo.txWords = ReadeData_CSV.GetInstance().GetString(i, 25);
            cachaChoiceNo.money = ReadeData_CSV.GetInstance().GetLong(i, 26);
            cachaChoiceNo.reputation = ReadeData_CSV.GetInstance().GetInt(i, 27);
            cachaChoiceNo.health = ReadeData_CSV.GetInstance().GetInt(i, 28);
            //特殊语句的ID和文本寻找
            SetSpecialEventID(i, 29, cachaChoiceNo, TargetPart);

            //读取Choice结束，读取answer开始
            switch (languageType)
            {
                // Result labels follow the language. For any other language the four names stay
                // unset.
                case LanguageType.ChineseSimplified:
                    cachaResultYesOne.name = "(Yes)结果一";
                    cachaResultYesTwo.name = "(Yes)结果二";
                    cachaResultNoOne.name = "(No)结果一";
                    cachaResultNoTwo.name = "(No)结果二";
                    break;
                case LanguageType.ChineseTraditional:
                    cachaResultYesOne.name = "(Yes)結果一";
                    cachaResultYesTwo.name = "(Yes)結果二";
                    cachaResultNoOne.name = "(No)結果一";
                    cachaResultNoTwo.name = "(No)結果二";
                    break;
            }
           
            
            // Each result block is seven columns: text, roll rate, money, reputation, health,
            // special words and special ID. Yes results start at columns 11 and 18, no results at
            // 32 and 39.
            cachaResultYesOne.txWords = ReadeData_CSV.GetInstance().GetString(i, 11);
            cachaResultYesOne.rollRate = ReadeData_CSV.GetInstance().GetInt(i, 12);
            cachaResultYesOne.money= ReadeData_CSV.GetInstance().GetLong(i, 13);
            cachaResultYesOne.reputation = ReadeData_CSV.GetInstance().GetInt(i, 14);
            cachaResultYesOne.health = ReadeData_CSV.GetInstance().GetInt(i, 15);
            //特殊语句的ID和文本寻找
            SetSpecialEventID(i, 16, cachaResultYesOne, TargetPart);

            cachaResultYesTwo.txWords = ReadeData_CSV.GetInstance().GetString(i, 18);
            cachaResultYesTwo.rollRate = ReadeData_CSV.GetInstance().GetInt(i, 19);
            cachaResultYesTwo.money = ReadeData_CSV.GetInstance().GetLong(i, 20);
            cachaResultYesTwo.reputation = ReadeData_CSV.GetInstance().GetInt(i, 21);
            cachaResultYesTwo.health = ReadeData_CSV.GetInstance().GetInt(i, 22);
            //特殊语句的ID和文本寻找
            SetSpecialEventID(i, 23, cachaResultYesTwo, TargetPart);

            cachaResultNoOne.txWords = ReadeData_CSV.GetInstance().GetString(i, 32);
            cachaResultNoOne.rollRate = ReadeData_CSV.GetInstance().GetInt(i, 33);
            cachaResultNoOne.money = ReadeData_CSV.GetInstance().GetLong(i, 34);
            cachaResultNoOne.reputation = ReadeData_CSV.GetInstance().GetInt(i, 35);
            cachaResultNoOne.health = ReadeData_CSV.GetInstance().GetInt(i, 36);
            //特殊语句的ID和文本寻找
            SetSpecialEventID(i, 37, cachaResultNoOne, TargetPart);

            cachaResultNoTwo.txWords = ReadeData_CSV.GetInstance().GetString(i, 39);
            cachaResultNoTwo.rollRate = ReadeData_CSV.GetInstance().GetInt(i, 40);
            cachaResultNoTwo.money = ReadeData_CSV.GetInstance().GetLong(i, 41);
            cachaResultNoTwo.reputation = ReadeData_CSV.GetInstance().GetInt(i, 42);
            cachaResultNoTwo.health = ReadeData_CSV.GetInstance().GetInt(i, 43);
            //特殊语句的ID和文本寻找
            SetSpecialEventID(i, 44, cachaResultNoTwo, TargetPart);
            //读取answer结束

            //向具体的Data对象添加选择以及结果选择数据
            AddDailyEventChoice(item, ReadeData_CSV.GetInstance().GetString(i, 10), cachaChoiceYes, cachaResultYesOne, cachaResultYesTwo);
            // The has-result flags are columns 10 for yes and 31 for no. The yes choice is added
            // first, so index 0 of listDailyEvent_Choice is yes and index 1 is no.
            AddDailyEventChoice(item, ReadeData_CSV.GetInstance().GetString(i, 31), cachaChoiceNo, cachaResultNoOne, cachaResultNoTwo);

            //最后把Data对象添加到表格集
            targetContentList.Add(item);
           
        }

    }
    /// <summary>
    /// 向具体的Data对象添加选择以及结果选择的数据
    /// </summary>
    private void AddDailyEventChoice(DailyEvent_Item targetItem,string strHaveResult,DailyEvent_DefalutDataForChoiceAndResult Choice, DailyEvent_DefalutDataForChoiceAndResult resultOne, DailyEvent_DefalutDataForChoiceAndResult resultTwo)
    {
        // Copies the choice fields into a new DailyEvent_Choice. Results are attached only when
        // the flag text is exactly "yes"; otherwise the choice has an empty result list.
        DailyEvent_Choice cachaData = new DailyEvent_Choice();
        //先根据是否有选项对象表格数据决定写入的数据
        if (strHaveResult == "yes")
        {
            cachaData.tag_HaveResult = true;
        }
        else
        {
            cachaData.tag_HaveResult = false;
        }

        cachaData.name = Choice.name;
        cachaData.txWords= Choice.txWords;
        cachaData.money = Choice.money;
        cachaData.health = Choice.health;
        cachaData.reputation = Choice.reputation;
        //特别的项目
        cachaData.specialEventID = Choice.specialEventID;
        cachaData.specialEventWords = Choice.specialEventWords;
        if (cachaData.tag_HaveResult)
        {
            //先添加开启选项后的结果数据
            for (int i = 0; i < 2; i++)
            {
                // Two passes add resultOne and then resultTwo, so index 0 of the result list is
                // always the first result.
                if (i == 0)
                {
                    AddDailyEventResult(cachaData, resultOne);
                }
                else
                {
                    AddDailyEventResult(cachaData, resultTwo);
                }
            }
        }

        targetItem.listDailyEvent_Choice.Add(cachaData);
    }

    /// <summary>
    /// 向具体的Choice对象添加选择结果的数据
    /// </summary>
    private void AddDailyEventResult(DailyEvent_Choice targetChoice, DailyEvent_DefalutDataForChoiceAndResult resultData)
    {
        // Copies every result field, including the special event words and ID, into a new
        // DailyEvent_Result appended to the choice.
        DailyEvent_Result cachaData = new DailyEvent_Result();

        cachaData.name = resultData.name;
        cachaData.txWords = resultData.txWords;
        cachaData.rollRate = resultData.rollRate;
        cachaData.money = resultData.money;
        cachaData.health = resultData.health;
        cachaData.reputation = resultData.reputation;
        cachaData.specialEventID = resultData.specialEventID;
        cachaData.specialEventWords= resultData.specialEventWords;
        targetChoice.listDailyEvent_Result.Add(cachaData);
    }

    /// <summary>
    /// 添加声望事件的触发概率数据
    /// </summary>
    /// <param name="targetList"></param>
    private void AddDailyEventTriggerData(List<DailyEvent_TriggerRate> targetList)
    {
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            DailyEvent_TriggerRate item = new DailyEvent_TriggerRate();
            // Each row gives an ID, a property value and the trigger rate for it, appended in
            // table order.
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            item.propertyValues = ReadeData_CSV.GetInstance().GetInt(i, 1);
            item.rate = ReadeData_CSV.GetInstance().GetInt(i, 2);

            targetList.Add(item);
        }

    }

    /// <summary>
    /// 设置特殊事件的ID和文本
    /// </summary>
    /// <param name="item"></param>
    private void SetSpecialEventID(int row, int column, DailyEvent_DefalutDataForChoiceAndResult item, string TargetData)
    {
        //先判断是否存在该元素
        try
        {
            // An empty words cell leaves the item's special fields untouched. Otherwise the words
            // are stored first, then the ID is parsed from the next column. If that parse throws,
            // the words stay set, the ID keeps its previous value, and the log names the table,
            // the row and the ID column.
            if (ReadeData_CSV.GetInstance().GetString(row, column) != string.Empty)
            {
                item.specialEventWords = ReadeData_CSV.GetInstance().GetString(row, column);
                item.specialEventID = ReadeData_CSV.GetInstance().GetInt(row, column + 1);
            }
        }
        catch
        {
            Debug.LogError("要获取的日常事件特殊事件存在但其ID不存在，请检查数据表" + TargetData + "第" + row + "行，第" + (column + 1) + "列");

        }

    }

    /// <summary>
    /// 加载科技树的积分数据
    /// </summary>
    void LoadScienceTree_Point_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("ScienceTree_Point_data");
        GameDataController.ScienceTree_Point_Datas.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            ScienceTreePoint item = new ScienceTreePoint();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            // Each row pairs a judge value, read as a long, with the points awarded for it.
            item.judgeValue = ReadeData_CSV.GetInstance().GetLong(i, 1);
            item.point = ReadeData_CSV.GetInstance().GetInt(i, 2);
            GameDataController.ScienceTree_Point_Datas.Add(item);
        }

    }

    /// <summary>
    /// 加载科技树数据
    /// </summary>
    void LoadScienceTree_Data()
    {
        
        ReadeData_CSV.GetInstance().LoadFile("ScienceTree_data");

        //从本地获取存档数据
        LocalSelfJsonData selfData = PlayerPrfsTools.PlayData;
        //把科技树存储值的本地数据反序列化
        ScienceTree_LeafRoot leafRoot = JsonUtility.FromJson<ScienceTree_LeafRoot>(selfData.scienceTreeCurLevel);

        GameDataController.ScienceTree_Datas.Clear();
        GameDataController.ScienceTree_DeleteLeaves_Datas.Clear();

        Dictionary<int, int> dicTreeCount = GameDataController._instance.m_ScienceTreeController.dicTreeCount;
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            ScienceTreeSonData item = new ScienceTreeSonData();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            item.name = ReadeData_CSV.GetInstance().GetString(i, 1);

            item.treeFatherID= ReadeData_CSV.GetInstance().GetInt(i, 2);
            item.treeSonID = ReadeData_CSV.GetInstance().GetInt(i, 3);
            item.explanation = ReadeData_CSV.GetInstance().GetString(i, 4);
            item.markID = ReadeData_CSV.GetInstance().GetInt(i, 5);
            // The tree ID is the father and son IDs joined as text, then parsed. Father 2 and son
            // 15 give "215", which becomes 215.
            string strTmp = item.treeFatherID + string.Empty + item.treeSonID;
            item.treeID = Convert.ToInt32(strTmp);
            item.scienceTreeController = scienceTreeController;
            // item.scienceTreeController was assigned just above, so this reads the special event
            // from that same controller.
            item.scienceTreeSpecialEvent = item.scienceTreeController.scienceTreeSpecialEvent;
            item.highIconPath=ReadeData_CSV.GetInstance().GetString(i, 7);


            item.spHighIcon = Resources.Load<Sprite>(item.highIconPath);


            item.mt_Grey = scienceTreeController.mt_Gray;

            item.spDefaultBg = scienceTreeController.leafDefaultBg;
            item.spHighBg = scienceTreeController.leafHighBg;
            item.spQuestionMarkIcon = scienceTreeController.leafQuestionMarkIcon;

            item.maxLevel = ReadeData_CSV.GetInstance().GetInt(i, 8);

            //读取本地存档数据 匹配值
            ScienceTree_Leaf leaf = FindLeaf(ref leafRoot, item.markID);
            // FindLeaf adds a level-0 entry for any markID missing from the save, so a new leaf
            // starts at level 0.
            item.curLevel = leaf.curLevel;


            item.fieldType = ReadeData_CSV.GetInstance().GetString(i, 9);

            // fieldType names the getter used for the ten level values. "int", "long" and "double"
            // select GetInt, GetLong and GetDouble on the shared reader by reflection, and the
            // results are stored as boxed objects. Any other text selects no getter.
            MethodInfo objMI=null;
            Type type = typeof(ReadeData_CSV);
            System.Object typeIntance = ReadeData_CSV.GetInstance();
            switch (item.fieldType)
            {
               
                case "int":
                    objMI = type.GetMethod("GetInt");
                    break;
                case "long":
                    objMI = type.GetMethod("GetLong");
                    break;
                case "double":
                    objMI = type.GetMethod("GetDouble");
                    break;
                default:
                    break;
            }


            // Columns 10 to 19 supply the ten level properties through the chosen getter. Columns
            // 20 to 29 supply the ten upgrade costs, read as ints.
            for (int j = 10; j < 20; j++)
            {
                object[] obj = new object[2] { i, j };
                item.listLevelProperty.Add(objMI.Invoke(typeIntance, obj));
            }
            
            for (int j = 20; j < 30; j++)
            {              
                item.listUpCost.Add(ReadeData_CSV.GetInstance().GetInt(i, j));
            }

            // IDs up to 1000 go to the deleted-leaves list and are not counted. Every other leaf
            // adds one to its father tree's count in dicTreeCount, starting at 1 for a new father;
            // three leaves under father 2 leave dicTreeCount[2] at 3.
            if (item.ID < 1001)
            {
                GameDataController.ScienceTree_DeleteLeaves_Datas.Add(item);
            }
            else
            {
                //区分不同科技树的个数
                if (!dicTreeCount.ContainsKey(item.treeFatherID))
                {
                    dicTreeCount.Add(item.treeFatherID, 1);
                }
                else
                {
                    dicTreeCount[item.treeFatherID]++;
                }


                GameDataController.ScienceTree_Datas.Add(item);
            }


        }

        //读取完表格后，重新序列化，以防新的科技树出现，没有存储值
        selfData.scienceTreeCurLevel = JsonUtility.ToJson(leafRoot);
        // Saves the leaf root, including leaves added by FindLeaf, so every mark in the table now
        // has a stored level.
        PlayerPrfsTools.Instance.SaveUserData(selfData);

        // ReturnPoint runs after every leaf has its restored level, and the family level is
        // computed last from those levels.
        scienceTreeController.ReturnPoint();

        //计算并更新家族等级
        SetFamilyLevel();

    }

    /// <summary>
    /// 在技能树的列表里面找寻指定序号的叶子，如果找不到，就加入一个新的
    /// </summary>
    /// <param name="lr"></param>
    /// <param name="targetLeafID"></param>
    /// <returns></returns>
    public static ScienceTree_Leaf FindLeaf(ref ScienceTree_LeafRoot lr, int targetLeafID)
    {


        if (lr == null)
        {
            // Same ref pattern as the family influence lookup. A null root is replaced in the
            // caller, and a missing ID gets a level-0 leaf, so the result is never null.
            lr = new ScienceTree_LeafRoot();
            lr.listAllLeaves = new List<ScienceTree_Leaf>();
        }

        ScienceTree_Leaf leaf = MatchLeaf(lr.listAllLeaves, targetLeafID);

        if (leaf == null)
        {
            leaf = new ScienceTree_Leaf();
            leaf.leafID = targetLeafID;
            leaf.curLevel = 0;
            lr.listAllLeaves.Add(leaf);
        }

        return leaf;
    }

    static ScienceTree_Leaf MatchLeaf(List<ScienceTree_Leaf> listAllLeaves, int targetLeafID)
    {
        // Returns the first leaf with the ID, or null.
        foreach (var lf in listAllLeaves)
        {
            if (lf.leafID == targetLeafID)
            {
                return lf;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取表格数据方法类型
    /// </summary>
    /// <param name="type"></param>
    private void GetMethodType(string type)
    {
        MethodInfo objMI = null;
        Type tp = typeof(ReadeData_CSV);
        object tpIn = Activator.CreateInstance(tp);//用于实例化对象  
        switch (type)
        {

            case "int":
                objMI = tp.GetMethod("GetInt");
                break;
            case "long":
                objMI = tp.GetMethod("GetLong");
                break;
            case "double":
                objMI = tp.GetMethod("GetDouble");
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 加载同学会分类的数据
    /// </summary>
    void LoadClassmatesReunion_TypeRate_Data()
    {
        ReadeData_CSV.GetInstance().LoadFile("ClassmatesReunion_typeRate_data");
        GameDataController.ClassmatesReunion_TypeRate_Data.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            ClassmatesReunionTypeData item = new ClassmatesReunionTypeData();
            item.ID = ReadeData_CSV.GetInstance().GetInt(i, 0);
            // The category comes from the ID text in column 0 through GetClassmatesReunionSort;
            // the weight in column 2 is an int.
            item.sort = GetClassmatesReunionSort(ReadeData_CSV.GetInstance().GetString(i, 0));
            item.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            item.weight = ReadeData_CSV.GetInstance().GetInt(i, 2);

            GameDataController.ClassmatesReunion_TypeRate_Data.Add(item);
        }
    }

    LeagueType GetLeagueType(int id)
    {
        // Pairs of IDs share a league: 1002 and 1003 are EPL, 1004 and 1005 Seria, 1006 and 1007
        // Bundesliga, 1008 and 1009 Spanish, and 1010 Marseille. 1001 and any unlisted ID give
        // CSL.
        switch (id)
        {
            case 1001:
                return LeagueType.CSL;
            case 1002:
                return LeagueType.EPL;
            case 1003:
                return LeagueType.EPL;
            case 1004:
                return LeagueType.Seria;
            case 1005:
                return LeagueType.Seria;
            case 1006:
                return LeagueType.Bundesliga;
            case 1007:
                return LeagueType.Bundesliga;
            case 1008:
                return LeagueType.Spanish;
            case 1009:
                return LeagueType.Spanish;
            case 1010:
                return LeagueType.Marseille;
            default:
                return LeagueType.CSL;
        }
    }

    void LoadBallTeamData()
    {
        ReadeData_CSV.GetInstance().LoadFile("BallTeam_data");
        GameDataController.Ball_Team_Data.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            BallTeamData item = new BallTeamData();
            item.teamName = ReadeData_CSV.GetInstance().GetString(i, 0);
            item.coach_data_01 = ReadeData_CSV.GetInstance().GetFloat(i, 1);
            item.attack_data_02 = ReadeData_CSV.GetInstance().GetFloat(i, 2);
            item.midfield_data_03 = ReadeData_CSV.GetInstance().GetFloat(i, 3);
            item.defense_data_04 = ReadeData_CSV.GetInstance().GetFloat(i, 4);
            item.environment_data_05 = ReadeData_CSV.GetInstance().GetFloat(i, 5);
            item.buyMoney = ReadeData_CSV.GetInstance().GetLong(i, 6);
            item.saleMoney = ReadeData_CSV.GetInstance().GetLong(i, 7);
            item.teamCount = ReadeData_CSV.GetInstance().GetInt(i, 8);
            item.champion_K = ReadeData_CSV.GetInstance().GetFloat(i, 9);
            item.league_Name = ReadeData_CSV.GetInstance().GetString(i, 10);
            item.ID= ReadeData_CSV.GetInstance().GetInt(i, 31);
            // The league enum is chosen from the ID in column 31, not from the league name text in
            // column 10.
            item.league_Type = GetLeagueType(item.ID);
            // The result list takes the cells from column 11 up to the ID column 31: the valuations
            // of ranks 1 to 20.
            for (int j = 11; j< 31; j++)
            {
                item.result_valuation_list.Add(ReadeData_CSV.GetInstance().GetFloat(i, j) );
            }
            GameDataController.Ball_Team_Data.Add(item);
        }
    }

    void LoadBallTeamConfigData()
    {
        ReadeData_CSV.GetInstance().LoadFile("BallTeam_config");
        BallTeamConfigData item = new BallTeamConfigData();
        // The config sheet is read by fixed row positions. Row 1 holds the upgrade money, row 4
        // has ten up-rate ints in columns 1 to 10, row 7 five stat factors, and row 9 five money
        // factors. Every other row is skipped.
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            if(i== 1)
            {
                item.upMoney = ReadeData_CSV.GetInstance().GetLong(i,0);
            }
            else if(i==4)
            {
                item.upRateList.Clear();
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 1));
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 2));
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 3));
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 4));
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 5));
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 6));
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 7));
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 8));
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 9));
                item.upRateList.Add(ReadeData_CSV.GetInstance().GetInt(i, 10));
            }
            else if(i==7)
            {
                item.A_stats = ReadeData_CSV.GetInstance().GetFloat(i, 0);
                item.B_stata = ReadeData_CSV.GetInstance().GetFloat(i, 1);
                item.C_stats = ReadeData_CSV.GetInstance().GetFloat(i, 2);
                item.D_stats = ReadeData_CSV.GetInstance().GetFloat(i, 3);
                item.E_stats = ReadeData_CSV.GetInstance().GetFloat(i, 4);
            }
            else if(i==9)
            {
                item.A_money = ReadeData_CSV.GetInstance().GetFloat(i,0);
                item.N_money = ReadeData_CSV.GetInstance().GetFloat(i, 1);
                // P_money is read as a long, while the other four money factors are floats.
                item.P_money = ReadeData_CSV.GetInstance().GetLong(i, 2);
                item.Q_money = ReadeData_CSV.GetInstance().GetFloat(i, 3);
                item.M_money = ReadeData_CSV.GetInstance().GetFloat(i, 4);               
            }
            
        }
        // A new config object replaces the stored one on each load.
        GameDataController.m_BallTeamConfigData = item;
    }

    void LoadCoalMineData()
    {
        ReadeData_CSV.GetInstance().LoadFile("CoalMine_data");
        GameDataController.m_CoalMineData_list.Clear();
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            CoalMineData item = new CoalMineData();
            item.id = ReadeData_CSV.GetInstance().GetInt(i, 0);
            // Reserves are read as a long and the volatility factor as a float, one entry per row
            // in table order.
            item.reserves = ReadeData_CSV.GetInstance().GetLong(i, 1);
            item.Vix = ReadeData_CSV.GetInstance().GetFloat(i, 2);
            GameDataController.m_CoalMineData_list.Add(item);
        }
    }

    void LoadCoalMineConfigData()
    {
        ReadeData_CSV.GetInstance().LoadFile("CoalMine_config");
        CoalMineConfigData item = new CoalMineConfigData();
        item.m_ExploitState.Clear();
        // Like the ball team config, rows are used by position. Row 2 holds the two risks, row 5
        // the money and the K and N factors, row 8 the cost factor, rows 11 to 15 five exploit
        // states in order, and row 18 the risk range.
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            if (i == 2)
            {
                item.A_risk = ReadeData_CSV.GetInstance().GetInt(i, 1);
                item.B_risk = ReadeData_CSV.GetInstance().GetInt(i, 2);
            }
            else if (i == 5)
            {
                item.P_money = ReadeData_CSV.GetInstance().GetInt(i, 1);
                item.K_1 = ReadeData_CSV.GetInstance().GetFloat(i, 2);
                item.K_2 = ReadeData_CSV.GetInstance().GetFloat(i, 3);
                item.N_1 = ReadeData_CSV.GetInstance().GetInt(i, 4);
                item.N_2 = ReadeData_CSV.GetInstance().GetInt(i, 5);
            }
            else if (i == 8)
            {
                item.cost_K= ReadeData_CSV.GetInstance().GetFloat(i, 1);
            }
            else if (i >= 11 && i <=15)
            {
                ExploitState value = new ExploitState();
                value.exploit_nam = ReadeData_CSV.GetInstance().GetString(i, 0);
                value.output_K = ReadeData_CSV.GetInstance().GetFloat(i, 1);
                value.risk_K = ReadeData_CSV.GetInstance().GetInt(i, 2);
                item.m_ExploitState.Add(value);
            }
            else if (i == 18)
            {
                item.cocalRisk_K_min = ReadeData_CSV.GetInstance().GetInt(i, 1);
                item.cocalRisk_K_max = ReadeData_CSV.GetInstance().GetInt(i, 2);
            }
        }
        GameDataController.m_CoalMineConfigData = item;
    }

    void LoadCoalMineEvent()
    {
        ReadeData_CSV.GetInstance().LoadFile("CoalMine_event");
        GameDataController.m_CoalMine_Event_list.Clear();
        //使用数据
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            CoalMine_Event item = new CoalMine_Event();
            item.event_name = ReadeData_CSV.GetInstance().GetString(i, 0);
            item.event_description = ReadeData_CSV.GetInstance().GetString(i, 1);
            // Each event has a name, a description, an int factor and a year, kept in table order.
            item.event_K = ReadeData_CSV.GetInstance().GetInt(i, 2);
            item.year = ReadeData_CSV.GetInstance().GetInt(i, 3);
            GameDataController.m_CoalMine_Event_list.Add(item);
        }
    }

    #region 拍电影的各种数据加载

    /// <summary>
    /// 拍电影专用的，加载评分对数函数的数据
    /// </summary>
    void LoadFilmRatingData()
    {
        ReadeData_CSV.GetInstance().LoadFile("Filming/FilmRating_data");
        GameDataController.m_FilmRatingDic.Clear();

        Dictionary<float, float> cacheDic = new Dictionary<float, float>();

        // Keys are floats from column 0, so each key may appear only once. The filled dictionary
        // then replaces the stored reference.
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            float cachaKey = ReadeData_CSV.GetInstance().GetFloat(i, 0);
            float cachaValue = ReadeData_CSV.GetInstance().GetFloat(i, 1);
            cacheDic.Add(cachaKey, cachaValue);
        }

        GameDataController.m_FilmRatingDic = cacheDic;

    }

    /// <summary>
    /// 拍电影专用的加载演员的数据
    /// </summary>
    void LoadActorsData()
    {
        ReadeData_CSV.GetInstance().LoadFile("Filming/Actors_data");

        GameDataController.m_actorsData.Clear();

        //使用数据从首行开始
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            //新建数据对象
            ActorData newActorData = new ActorData();

            newActorData.ifUsed = false;
            newActorData.filmerType = FilmerType.Actor;
            newActorData.id = ReadeData_CSV.GetInstance().GetInt(i, 0);
            newActorData.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            newActorData.quality = ReadeData_CSV.GetInstance().GetString(i, 2);

            // Each actor gets a genre-to-score map from columns 3 to 14, in the order Action
            // through Fantasy. The copy into ActorData_Dic skips any genre key that dictionary
            // already holds.
            Dictionary<FilmingType, int> cachaDic = new Dictionary<FilmingType, int>();

            cachaDic.Add(FilmingType.Action, ReadeData_CSV.GetInstance().GetInt(i, 3));
            cachaDic.Add(FilmingType.Comedy, ReadeData_CSV.GetInstance().GetInt(i, 4));
            cachaDic.Add(FilmingType.Romance, ReadeData_CSV.GetInstance().GetInt(i, 5));
            cachaDic.Add(FilmingType.Suspense, ReadeData_CSV.GetInstance().GetInt(i, 6));
            cachaDic.Add(FilmingType.Science, ReadeData_CSV.GetInstance().GetInt(i, 7));
            cachaDic.Add(FilmingType.Plot, ReadeData_CSV.GetInstance().GetInt(i, 8));
            cachaDic.Add(FilmingType.Terror, ReadeData_CSV.GetInstance().GetInt(i, 9));
            cachaDic.Add(FilmingType.MartialArts, ReadeData_CSV.GetInstance().GetInt(i, 10));
            cachaDic.Add(FilmingType.Erotic, ReadeData_CSV.GetInstance().GetInt(i, 11));
            cachaDic.Add(FilmingType.War, ReadeData_CSV.GetInstance().GetInt(i, 12));
            cachaDic.Add(FilmingType.History, ReadeData_CSV.GetInstance().GetInt(i, 13));
            cachaDic.Add(FilmingType.Fantasy, ReadeData_CSV.GetInstance().GetInt(i, 14));

            foreach (KeyValuePair<FilmingType, int> item in cachaDic)
            {
                if (!newActorData.ActorData_Dic.ContainsKey(item.Key))
                {
                    newActorData.ActorData_Dic.Add(item.Key, item.Value);
                }
            }

            cachaDic.Clear();

            // Actors are keyed by the ID in column 0.
            GameDataController.m_actorsData.Add(newActorData.id, newActorData);

        }

    }

    /// <summary>
    /// 拍电影专用的加载导演的数据
    /// </summary>
    void LoadDirectorData()
    {
        ReadeData_CSV.GetInstance().LoadFile("Filming/Directors_data");

        GameDataController.m_directorsData.Clear();

        //使用数据从首行开始
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            //新建数据对象
            DirectorData newDirectorData = new DirectorData();
            newDirectorData.filmerType = FilmerType.Director;

            newDirectorData.id = ReadeData_CSV.GetInstance().GetInt(i, 0);
            newDirectorData.name = ReadeData_CSV.GetInstance().GetString(i, 1);
            newDirectorData.quality = ReadeData_CSV.GetInstance().GetString(i, 2);

            // Directors use the same twelve genre columns as actors, copied the same way, and are
            // keyed by ID.
            Dictionary<FilmingType, int> cachaDic = new Dictionary<FilmingType, int>();

            cachaDic.Add(FilmingType.Action, ReadeData_CSV.GetInstance().GetInt(i, 3));
            cachaDic.Add(FilmingType.Comedy, ReadeData_CSV.GetInstance().GetInt(i, 4));
            cachaDic.Add(FilmingType.Romance, ReadeData_CSV.GetInstance().GetInt(i, 5));
            cachaDic.Add(FilmingType.Suspense, ReadeData_CSV.GetInstance().GetInt(i, 6));
            cachaDic.Add(FilmingType.Science, ReadeData_CSV.GetInstance().GetInt(i, 7));
            cachaDic.Add(FilmingType.Plot, ReadeData_CSV.GetInstance().GetInt(i, 8));
            cachaDic.Add(FilmingType.Terror, ReadeData_CSV.GetInstance().GetInt(i, 9));
            cachaDic.Add(FilmingType.MartialArts, ReadeData_CSV.GetInstance().GetInt(i, 10));
            cachaDic.Add(FilmingType.Erotic, ReadeData_CSV.GetInstance().GetInt(i, 11));
            cachaDic.Add(FilmingType.War, ReadeData_CSV.GetInstance().GetInt(i, 12));
            cachaDic.Add(FilmingType.History, ReadeData_CSV.GetInstance().GetInt(i, 13));
            cachaDic.Add(FilmingType.Fantasy, ReadeData_CSV.GetInstance().GetInt(i, 14));

            foreach (KeyValuePair<FilmingType, int> item in cachaDic)
            {
                if (!newDirectorData.DirectorData_Dic.ContainsKey(item.Key))
                {
                    newDirectorData.DirectorData_Dic.Add(item.Key, item.Value);
                }
            }

            cachaDic.Clear();

            GameDataController.m_directorsData.Add(newDirectorData.id, newDirectorData);
        }
    }

    void LoadFilmingConfigData()
    {
        ReadeData_CSV.GetInstance().LoadFile("Filming/FilmingConfigData_data");

        FilmingConfigData item = new FilmingConfigData();

        // Every data row overwrites the same fields, so only the last row's values remain. The
        // five investment tiers come from columns 1 to 5.
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            item.Investment_Amount_Array[0] = ReadeData_CSV.GetInstance().GetLong(i, 1);
            item.Investment_Amount_Array[1] = ReadeData_CSV.GetInstance().GetLong(i, 2);
            item.Investment_Amount_Array[2] = ReadeData_CSV.GetInstance().GetLong(i, 3);
            item.Investment_Amount_Array[3] = ReadeData_CSV.GetInstance().GetLong(i, 4);
            item.Investment_Amount_Array[4] = ReadeData_CSV.GetInstance().GetLong(i, 5);

            item.randomDirectorCost = ReadeData_CSV.GetInstance().GetLong(i, 6);
            item.randomActorCost = ReadeData_CSV.GetInstance().GetLong(i, 7);

            item.renownNum = ReadeData_CSV.GetInstance().GetFloat(i, 8);
            item.BoxOfficeFloat = ReadeData_CSV.GetInstance().GetInt(i, 9); 

            item.totalBoxOffice_min = ReadeData_CSV.GetInstance().GetFloat(i, 10);
            item.totalBoxOffice_max = ReadeData_CSV.GetInstance().GetFloat(i, 11);

            item.totalBoxOffice = ReadeData_CSV.GetInstance().GetLong(i, 12);

            item.incomesNum = ReadeData_CSV.GetInstance().GetFloat(i, 13); 

            item.createActorCost = ReadeData_CSV.GetInstance().GetInt(i, 14); 
            item.directK1 = ReadeData_CSV.GetInstance().GetInt(i, 15); 

            item.directB1 = ReadeData_CSV.GetInstance().GetInt(i, 16); 

            item.actorK2 = ReadeData_CSV.GetInstance().GetInt(i, 17); 

            item.actorB2 = ReadeData_CSV.GetInstance().GetFloat(i, 18);
            item.actorN2 = ReadeData_CSV.GetInstance().GetFloat(i, 19); 

            item.matker_MatchK4 = ReadeData_CSV.GetInstance().GetFloat(i, 20);
            item.matker_MatchB4 = ReadeData_CSV.GetInstance().GetInt(i, 21);
            item.matker_MatchN4= ReadeData_CSV.GetInstance().GetFloat(i, 22);

            item.market_modulusK5 = ReadeData_CSV.GetInstance().GetFloat(i, 23);
            item.market_modulusN5 = ReadeData_CSV.GetInstance().GetFloat(i, 24);

            item.investN6 = ReadeData_CSV.GetInstance().GetFloat(i, 25);

        }

        GameDataController.m_filmingConfigData = item;

    }

    void LoadFilmNameData()
    {
        ReadeData_CSV.GetInstance().LoadFile("Filming/FilmName_data");

        GameDataController.m_FilmTypeToName.Clear();

        //这个事名字的数量
        int nameCount = 34;

        Dictionary<FilmingType, List<string>> cachaDic = new Dictionary<FilmingType, List<string>>();

        //写入名字
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {

            // Row position picks the genre. Data row 1 fills FilmingType value 0, row 2 value 1,
            // and so on, so the rows must follow the enum's numeric order. Each genre gets 34
            // names from columns 2 to 35.
            if (!cachaDic.ContainsKey((FilmingType)(i - 1)))
            {

                List<string> cachaList = new List<string>();

                for (int j = 2; j < 2 + nameCount; j++)
                {
                    cachaList.Add(ReadeData_CSV.GetInstance().GetString(i, j));
                }

                cachaDic.Add((FilmingType)(i - 1), cachaList);
            }
        }

        GameDataController.m_FilmTypeToName = cachaDic;
    }

    void LoadInvestFilmData()
    {

        ReadeData_CSV.GetInstance().LoadFile("Filming/Invest_data");

        GameDataController.m_InvestDataDic.Clear();

        Dictionary<int, InvestData> cachaDic = new Dictionary<int, InvestData>();

        //使用数据从首行开始
        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            //实例化新数据
            InvestData newData = new InvestData();

            //配置数据
            newData.id = ReadeData_CSV.GetInstance().GetInt(i, 0);
            newData.investNum = ReadeData_CSV.GetInstance().GetLong(i, 1);
            newData.luckyNum = ReadeData_CSV.GetInstance().GetInt(i, 2);
            newData.marketNum = ReadeData_CSV.GetInstance().GetFloat(i, 3);

            // Only the first row for each id is kept; later rows with the same id are ignored.
            if (!cachaDic.ContainsKey(newData.id))
            {
                cachaDic.Add(newData.id, newData);
            }

        }

        GameDataController.m_InvestDataDic = cachaDic;

    }

    void LoadFilmLuckyNumData()
    {
        ReadeData_CSV.GetInstance().LoadFile("Filming/LuckyNum_data");

        GameDataController.m_LuckyNumDataDic.Clear();

        Dictionary<int, LuckNumData> cacheDic = new Dictionary<int, LuckNumData>();

        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            LuckNumData cachaData = new LuckNumData();

            cachaData.Id = ReadeData_CSV.GetInstance().GetInt(i, 0);
            cachaData.quality = ReadeData_CSV.GetInstance().GetString(i, 1);
            cachaData.white = ReadeData_CSV.GetInstance().GetInt(i, 2);
            cachaData.green = ReadeData_CSV.GetInstance().GetInt(i, 3);
            cachaData.blue = ReadeData_CSV.GetInstance().GetInt(i, 4);
            cachaData.purple = ReadeData_CSV.GetInstance().GetInt(i, 5);
            cachaData.origin = ReadeData_CSV.GetInstance().GetInt(i, 6);

            // As with the invest table, the first row for each Id wins. The five color columns are
            // ints.
            if (!cacheDic.ContainsKey(cachaData.Id))
            {
                cacheDic.Add(cachaData.Id, cachaData);
            }
            
        }

        GameDataController.m_LuckyNumDataDic = cacheDic;

    }



    #endregion
    void LoadClassmateReunionCarRankingEvent()
    {
        ReadeData_CSV.GetInstance().LoadFile("ClassmatesReunion_CarRanking_data");
        GameDataController.ClassmatesReunion_CarRanking_Datas.Clear();

        List<int> value_1 = new List<int>();
        List<int> value_2 = new List<int>();
        List<int> value_3 = new List<int>();
        List<int> value_4 = new List<int>();
        List<int> value_5 = new List<int>();
        List<int> value_6 = new List<int>();
        List<int> value_7 = new List<int>();

        // Seven lists are keyed 30 to 90 in steps of 10 and take columns 2 to 8. Every row appends
        // one value to each list, so position k in a list comes from data row k+1.
        GameDataController.ClassmatesReunion_CarRanking_Datas.Add(30, value_1);
        GameDataController.ClassmatesReunion_CarRanking_Datas.Add(40, value_2);
        GameDataController.ClassmatesReunion_CarRanking_Datas.Add(50, value_3);
        GameDataController.ClassmatesReunion_CarRanking_Datas.Add(60, value_4);
        GameDataController.ClassmatesReunion_CarRanking_Datas.Add(70, value_5);
        GameDataController.ClassmatesReunion_CarRanking_Datas.Add(80, value_6);
        GameDataController.ClassmatesReunion_CarRanking_Datas.Add(90, value_7);

        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {

            GameDataController.ClassmatesReunion_CarRanking_Datas[30].Add(ReadeData_CSV.GetInstance().GetInt(i, 2));
            GameDataController.ClassmatesReunion_CarRanking_Datas[40].Add(ReadeData_CSV.GetInstance().GetInt(i, 3));
            GameDataController.ClassmatesReunion_CarRanking_Datas[50].Add(ReadeData_CSV.GetInstance().GetInt(i, 4));
            GameDataController.ClassmatesReunion_CarRanking_Datas[60].Add(ReadeData_CSV.GetInstance().GetInt(i, 5));
            GameDataController.ClassmatesReunion_CarRanking_Datas[70].Add(ReadeData_CSV.GetInstance().GetInt(i, 6));
            GameDataController.ClassmatesReunion_CarRanking_Datas[80].Add(ReadeData_CSV.GetInstance().GetInt(i, 7));
            GameDataController.ClassmatesReunion_CarRanking_Datas[90].Add(ReadeData_CSV.GetInstance().GetInt(i, 8));

        }
    }

    void LoadClassmateReunionHouseRankingEvent()
    {
        ReadeData_CSV.GetInstance().LoadFile("ClassmatesReunion_HouseRanking_data");
        GameDataController.ClassmatesReunion_HouseRanking_Datas.Clear();

        List<int> value_1 = new List<int>();
        List<int> value_2 = new List<int>();
        List<int> value_3 = new List<int>();
        List<int> value_4 = new List<int>();
        List<int> value_5 = new List<int>();
        List<int> value_6 = new List<int>();
        List<int> value_7 = new List<int>();

        // Same layout as the car ranking: seven lists keyed 30 to 90, filled from columns 2 to 8
        // one row at a time.
        GameDataController.ClassmatesReunion_HouseRanking_Datas.Add(30, value_1);
        GameDataController.ClassmatesReunion_HouseRanking_Datas.Add(40, value_2);
        GameDataController.ClassmatesReunion_HouseRanking_Datas.Add(50, value_3);
        GameDataController.ClassmatesReunion_HouseRanking_Datas.Add(60, value_4);
        GameDataController.ClassmatesReunion_HouseRanking_Datas.Add(70, value_5);
        GameDataController.ClassmatesReunion_HouseRanking_Datas.Add(80, value_6);
        GameDataController.ClassmatesReunion_HouseRanking_Datas.Add(90, value_7);

        for (int i = 1; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {

            GameDataController.ClassmatesReunion_HouseRanking_Datas[30].Add(ReadeData_CSV.GetInstance().GetInt(i, 2));
            GameDataController.ClassmatesReunion_HouseRanking_Datas[40].Add(ReadeData_CSV.GetInstance().GetInt(i, 3));
            GameDataController.ClassmatesReunion_HouseRanking_Datas[50].Add(ReadeData_CSV.GetInstance().GetInt(i, 4));
            GameDataController.ClassmatesReunion_HouseRanking_Datas[60].Add(ReadeData_CSV.GetInstance().GetInt(i, 5));
            GameDataController.ClassmatesReunion_HouseRanking_Datas[70].Add(ReadeData_CSV.GetInstance().GetInt(i, 6));
            GameDataController.ClassmatesReunion_HouseRanking_Datas[80].Add(ReadeData_CSV.GetInstance().GetInt(i, 7));
            GameDataController.ClassmatesReunion_HouseRanking_Datas[90].Add(ReadeData_CSV.GetInstance().GetInt(i, 8));

        }
    }
    /// <summary>
    /// 读取敏感词事件
    /// </summary>
    /// <param name="dataNo"></param>
    void LoadSensitiveWordsEvent(string dataNo)
    {
        ReadeData_CSV.GetInstance().LoadFile("sensitiveWords/words_"+ dataNo);
        //使用数据
        if (dataNo== "01")
        {
            GameDataController.SensitiveWords_Data.Clear();
        }
        // Word files have no header, so rows are read from 0. Each word is trimmed and has every
        // space removed, so " ab c " is stored as "abc".
        for (int i = 0; i < ReadeData_CSV.GetInstance().m_ArrayData.Count; i++)
        {
            GameDataController.SensitiveWords_Data.Add(ReadeData_CSV.GetInstance().GetString(i, 0).Trim().Replace(" ", string.Empty));
        }
    }

    /// <summary>
    /// 通过科技树叶子先存储值总和来设置技能树家族等级
    /// </summary>
    public static void SetFamilyLevel()
    {
        // The family level is the plain sum of every live leaf's current level. Leaves with ID up
        // to 1000 are not in ScienceTree_Datas and do not count. Levels 2, 0 and 3 give 5. The
        // method is public and static, so it needs no instance to run.
        int curLeafLevelTmp = 0;

        for (int i = 0; i < GameDataController.ScienceTree_Datas.Count; i++)
        {
            curLeafLevelTmp += GameDataController.ScienceTree_Datas[i].curLevel;
        }

        GameDataController.familyLevel = curLeafLevelTmp;

    }


}
