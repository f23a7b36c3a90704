/*
 * Manages the talent tree screen. On the first enable CreateTree builds one column of leaf UI per
 * entry in dicTreeCount from GameDataController.ScienceTree_Datas, chains each column's leaves
 * through formerLeaf and nextLeaf, and records them in dicAllTrees and dicAllLeaves. Clicking a
 * leaf opens its cost table through ShowSkillMsg, and Pay spends talent points from the saved
 * player data, raises the leaf's level in both the saved JSON and the in-memory data, then reruns
 * the family level unlock checks. ShowHit shows queued messages and not-enough notices one per
 * call. ScienceTreeSonData holds one leaf's data and UI references and walks its chain recursively
 * to refresh icons and run special events.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//--------------------------------
//科技树管理
//---------------------------------
public class ScienceTreeController : MonoBehaviour
{
    /// <summary>
    /// When set, the matching feature counts as unlocked whatever the family level.
    /// </summary>
    public bool tag_testInfluence = false;
    public bool tag_testHeirloom = false;

    public Transform tfBtnContent;

    public FamilyInfluenceGuid m_FamilyInfluenceGuid;

    /// <summary>
    /// Maps each column's father ID to one son ID; CreateTree gives the leaf whose treeSonID equals
    /// this value the objTreeSonPre prefab and every other leaf objTreeHeadPre.
    /// </summary>
    public Dictionary<int, int> dicTreeCount = new Dictionary<int, int>();

    public GameStrartController m_GameStrartController;
    public Transform tfContent;
    public GameObject objTreePre;

    public GameObject objTreeSonPre;

    public GameObject objTreeHeadPre;

    public Sprite leafDefaultBg;

    public Sprite leafHighBg;

    public Sprite leafQuestionMarkIcon;

    public UnityEngine.GameObject objCostTable;

    public UnityEngine.GameObject objHint;

    public UnityEngine.GameObject objTalentNotEnough;

    public UnityEngine.GameObject objCost;
    public UnityEngine.GameObject objCost_Ok;
    public UnityEngine.GameObject objCost_Cancel;
    public UnityEngine.GameObject objCost_OnlyLook;

    public Text txSkillName;
    public Text txSkillCost;
    public Text txSkillProperty;
    public Text txHint;
    public ScienceTreeSpecialEvent scienceTreeSpecialEvent;
    public StoreCtrl m_StoreCtrl;
    public GameObject objLoading;
    public Pay m_pay;

    public Material mt_Gray;
    public Text txFamilyLevel;
    
    /// <summary>
    /// Set when CreateTree finishes, so later enables keep the built tree and its listeners.
    /// </summary>
    private bool tag_InitTree=false;

    /// <summary>
    /// Father ID to that column's leaves in ScienceTree_Datas order; element 0 is the head that
    /// recursive refreshes and events start from.
    /// </summary>
    private Dictionary<int, List<ScienceTreeSonData>> dicAllTrees = new Dictionary<int, List<ScienceTreeSonData>>();
    /// <summary>
    /// All leaves by treeID; Dictionary.Add throws on a repeated key, so treeID must be unique
    /// across all columns.
    /// </summary>
    private Dictionary<int, ScienceTreeSonData> dicAllLeaves = new Dictionary<int, ScienceTreeSonData>();

    /// <summary>
    /// Queue of hint texts; ShowHit shows and removes the first one before any other hint.
    /// </summary>
    [HideInInspector]
    public List<string> listOtherMsg = new List<string>();

    /// <summary>
    /// Leaf whose cost table is open; Pay reads it, and Pay and Cancel clear it.
    /// </summary>
    private ScienceTreeSonData curLeaf;

    /// <summary>
    /// Set once the special events have been attached, so ActScienceTree attaches them only once.
    /// </summary>
    private bool tag_SetLeafEvent = false;

    /// <summary>
    /// 天赋点不足
    /// </summary>
    [HideInInspector]
    public bool tag_NotEnough = false;

    /// <summary>
    /// 钻石不足
    /// </summary>
    public bool tag_NotEnough_diamond = false;


    /// <summary>
    /// 在主界面打开天赋界面时，为再次打开天赋界面时默认的天赋/钻石界面作判断
    /// </summary>
    public TabType_OutLine tabType;

    /// <summary>
    /// 天赋点不足时点击购买
    /// </summary>
    [HideInInspector]
    public bool tag_ShowStore=false;

    /// <summary>
    /// Family level at which influence and the family market unlock; unlockHeirloomLv does the same
    /// for heirlooms.
    /// </summary>
    public int unlockInfluenceLv = 12;

    public int unlockHeirloomLv = 16;

    public GameObject objFamilyInfluence;

    public GoodsSelect m_GoodsSelect;

    public ScienceTreeTabBtnController m_ScienceTreeTabBtnController;

    public GameObject objFamilyiInfluenceLock;


    public GameObject objFamilyiMarketLock;

    public GameObject objHeirloomLock;

    public bool tag_showGuid = false;
    public UnityEngine.GameObject objGuid;
    public UnityEngine.UI.Button btnGuid;
    public GameStrartController m_GameStartController;

    public ScienceTreeTabButtonBase m_ScienceTreeTabButtonBase_heirloom;

    public UnityEngine.GameObject objAdTab;

    /// <summary>
    /// Raised by CheckUnlockFamilyInfluence and consumed on the next OnGUI call, which starts the
    /// influence guide once.
    /// </summary>
    private bool tag_showFamilyInfluenceGuid = false;

    private void OnGUI()
    {
        if (tag_showFamilyInfluenceGuid)
        {
            tag_showFamilyInfluenceGuid = false;
            m_FamilyInfluenceGuid.ActGuid();
        }
    }
    /// <summary>
    /// The tree is built only on the first enable; points, diamonds, the first tab, the locks and
    /// the family level are refreshed every time the screen opens.
    /// </summary>
    private void OnEnable()
    {
        if (tag_showGuid)
        {
            tag_showGuid = false;
            objGuid.SetActive(true);
        }
        CreateTree();
        ShowSciencePoint();
        ShowDiamond();

        m_ScienceTreeTabBtnController.ShowFirstBtn();

        CheckUnlockFamilyInfluence();
        CheckUnlockHeirloom();
        ShowFamilyLevel();
    }

    /// <summary>
    /// 初始化生成科技树
    /// </summary>
    public void CreateTree()
    {
        // The early return keeps click listeners and dictionary entries from being added a second
        // time.
        if (tag_InitTree)
        {
            return;
        }
        foreach (Transform item in tfContent)
        {
            GameObject.Destroy(item.gameObject);
        }

        foreach (var item in dicTreeCount)
        {
            GameObject objTree = GameObject.Instantiate(objTreePre, tfContent);
            List<ScienceTreeSonData> listLeaves = new List<ScienceTreeSonData>();// 储存父节点内子节点类
            for (int i = 0; i < GameDataController.ScienceTree_Datas.Count; i++)
            {
                ScienceTreeSonData son = GameDataController.ScienceTree_Datas[i];
                // Leaves are matched by treeFatherID and kept in data order, which fixes their
                // order in the column and in the chain.
                if (son.treeFatherID == item.Key)
                {
                    if (son.treeSonID != item.Value)
                    {
                        GameObject objTreeSon = GameObject.Instantiate(objTreeHeadPre, objTree.transform);
                        son.objLeaf = objTreeSon;
                        son.btn = objTreeSon.transform.GetChild(0).GetComponent<Button>();
                    }
                    else
                    {
                        GameObject objLeaf = GameObject.Instantiate(objTreeSonPre, objTree.transform);
                        son.objLeaf = objLeaf;
                        son.btn = objLeaf.gameObject.transform.GetChild(0).GetComponent<Button>();
                    }


                    // The prefab layout is fixed: the root holds the background image, child 0 the
                    // icon and button, its child 0 the name text, and child 1 the level text.
                    son.imgBg = son.objLeaf.transform.GetComponent<Image>();
                    son.imgIcon = son.objLeaf.transform.GetChild(0).GetComponent<Image>();
                    son.txSkillName = son.objLeaf.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>();
                    son.txLevel = son.objLeaf.transform.GetChild(1).GetComponent<Text>();
                    // son is declared inside the loop body, so each lambda captures its own leaf.
                    son.btn.onClick.AddListener(() => { ShowSkillMsg(son); });

                    // The leaf with markID 1004 is also bound to the guide button, which opens
                    // that leaf, re-enables the start button and saves the guide as finished.
                    if (son.markID == 1004)
                    {
                        btnGuid.onClick.AddListener(() => { ShowSkillMsg(son); });
                        btnGuid.onClick.AddListener(() => { m_GameStartController.SetStartBtnEnable(); });
                        btnGuid.onClick.AddListener(() => { SetGuidFinish(); });
                    }

                    son.btn.onClick.AddListener(GameSoundController._instance.PlayOnClickButtonSound);
                    dicAllLeaves.Add(son.treeID, son);
                    listLeaves.Add(son);
                }
            }

            //添加节点
            for (int i = 0; i < listLeaves.Count; i++)
            {
                // Head gets only nextLeaf, the last leaf only formerLeaf, middle ones both; for A,
                // B, C: A.next = B, B.former = A, B.next = C, C.former = B. The head branch reads
                // index 1, so each column needs at least two leaves.
                if (i == 0)
                {
                    listLeaves[0].nextLeaf = listLeaves[i + 1];
                }
                else if (i == listLeaves.Count - 1)
                {
                    listLeaves[i].formerLeaf = listLeaves[i - 1];
                }
                else
                {
                    listLeaves[i].formerLeaf = listLeaves[i - 1];
                    listLeaves[i].nextLeaf = listLeaves[i + 1];
                }
            }

            dicAllTrees.Add(item.Key, listLeaves);//添加到字典中


            //修正高度
            float curHie = 0;

            // Column height is the sum of its children's heights, e.g. five 120-high leaves give
            // 600.
            foreach (Transform child in objTree.transform)
            {
                curHie += child.GetComponent<RectTransform>().rect.height;
            }

            objTree.GetComponent<RectTransform>().sizeDelta = new Vector2(objTree.GetComponent<RectTransform>().rect.width, curHie);
        }

        foreach (var item in dicAllTrees)
        {
            // UpdateIcon recurses through nextLeaf, so one call per head refreshes each whole
            // column.
            item.Value[0].UpdateIcon();//刷新UI
        }

        tag_InitTree = true;
    }
    /// <summary>
    /// 天赋点归零...
    /// </summary>
    public void ReturnPoint()
    {
        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
        // Runs only when the saved tree version differs from the current data. Every spent point
        // is refunded, the levels are reset and the current version is saved, so it runs once.
        if (localSelfJsonData.scienceTreeVersion != GameDataController.scienceTreeVersion)
        {
            // Saved leaf levels are stored as JSON inside scienceTreeCurLevel.
            ScienceTree_LeafRoot root = JsonUtility.FromJson<ScienceTree_LeafRoot>(localSelfJsonData.scienceTreeCurLevel);

            // Leaves listed in ScienceTree_DeleteLeaves_Datas are refunded and dropped from the
            // save; only live leaves also have their in-memory level reset.
            for (int i = 0; i < GameDataController.ScienceTree_DeleteLeaves_Datas.Count; i++)
            {
                ScienceTree_Leaf tem_ScienceTree_Leaf = FileController.FindLeaf(ref root, GameDataController.ScienceTree_DeleteLeaves_Datas[i].markID);
                int refund = 0;

                // Refund is the cost of every level bought: a leaf at level 3 with costs 1, 2, 4
                // returns 1 + 2 + 4 = 7.
                for (int j = 0; j < tem_ScienceTree_Leaf.curLevel; j++)
                {
                    refund += GameDataController.ScienceTree_DeleteLeaves_Datas[i].listUpCost[j];
                }

                localSelfJsonData.sciencePoint = localSelfJsonData.sciencePoint + refund;
                root.listAllLeaves.Remove(tem_ScienceTree_Leaf);
            }

            for (int i = 0; i < GameDataController.ScienceTree_Datas.Count; i++)
            {
                ScienceTree_Leaf tem_ScienceTree_Leaf = FileController.FindLeaf(ref root, GameDataController.ScienceTree_Datas[i].markID);
                int refund = 0;

                for (int j = 0; j < tem_ScienceTree_Leaf.curLevel; j++)
                {
                    refund += GameDataController.ScienceTree_Datas[i].listUpCost[j];
                }

                localSelfJsonData.sciencePoint = localSelfJsonData.sciencePoint + refund;

                root.listAllLeaves.Remove(tem_ScienceTree_Leaf);
                // Zeroes the in-memory level so the UI matches the cleared save.
                GameDataController.ScienceTree_Datas[i].ResetLevel();

            }
            localSelfJsonData.scienceTreeCurLevel = JsonUtility.ToJson(root);
            localSelfJsonData.scienceTreeVersion = GameDataController.scienceTreeVersion;
            PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);

            GameDataController._instance.m_GameStrartController.RefreshScienceButton();
        }
    }

    public void ShowSciencePoint()
    {
        m_GameStrartController.ShowSciencePoint();
    }

    public void ShowDiamond()
    {
        m_GameStrartController.ShowDiamond();
    }

    /// <summary>
    /// 显示典故信息
    /// </summary>
    /// <param name="stSon"></param>
    private void ShowSkillMsg(ScienceTreeSonData stSon)
    {
        // Hides the guide overlay and stores the leaf for Pay before choosing one of three views.
        objGuid.SetActive(false);
        curLeaf = stSon;

        // A leaf with treeSonID other than 1 whose former leaf is still at level 0 is locked: only
        // a look-only table with the text before the '？' placeholder is shown.
        if (stSon.treeSonID != 1 && stSon.formerLeaf.curLevel == 0)
        {
            objCost.SetActive(false);
            objCost_Ok.SetActive(false);
            objCost_Cancel.SetActive(false);
            objCost_OnlyLook.SetActive(true);
            objCostTable.SetActive(true);
            txSkillName.text = stSon.name;
            txSkillProperty.text = stSon.explanation.Split('？')[0];
            return;
        }
        if (stSon.curLevel == stSon.maxLevel)
        {
            // At max level the '？' in the explanation is replaced by the current level's property
            // in red, inside the tx_code_ScienceMaxTip format.
            string _msg=string.Format(LanguageController.GetText("tx_code_ScienceMaxTip"), stSon.explanation.Replace("？", "<color=#CE0000FF>" + stSon.listLevelProperty[stSon.curLevel - 1]));
            objCost.SetActive(false);
            objCost_Ok.SetActive(false);
            objCost_Cancel.SetActive(false);
            objCost_OnlyLook.SetActive(true);
            objCostTable.SetActive(true);
            txSkillName.text = stSon.name;
            txSkillProperty.text = _msg;
        }
        else
        {
            objCostTable.SetActive(true);
            txSkillName.text = stSon.name;
            // listUpCost is indexed by the current level, so a leaf at level 2 shows listUpCost[2]
            // as the next price.
            txSkillCost.text = string.Empty + stSon.listUpCost[stSon.curLevel] + string.Empty;
            string nextLv = string.Empty;
            // The '？' becomes an orange old→new line: level 0 shows 0→property[0], level 2 shows
            // property[1]→property[2].
            if (stSon.curLevel == 0)
            {
                nextLv = "\n<color=#EE6D3AFF>" + 0 + "→" + stSon.listLevelProperty[stSon.curLevel] + "</color>";
            }
            else
            {
                nextLv = "\n<color=#EE6D3AFF>" + stSon.listLevelProperty[stSon.curLevel - 1] + "→" + stSon.listLevelProperty[stSon.curLevel] + "</color>";
            }
            txSkillProperty.text = stSon.explanation.Replace("？", nextLv);
        }
    }



    /// <summary>
    /// 支付
    /// </summary>
    public void Pay()
    {
        // Buys one level of curLeaf, which ShowSkillMsg set.
        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;

        // When points are short, ShowHit opens objAdTab because of tag_NotEnough; tag_ShowStore
        // and tabType stay set, so a later ShowHit opens the talent store when tag_TestIOS is set.
        // Nothing is spent.
        if (localSelfJsonData.sciencePoint < curLeaf.listUpCost[curLeaf.curLevel])
        {
            tag_NotEnough = true;
            tag_ShowStore = true;
            tabType = TabType_OutLine.Talent;
            ShowHit();
            objCostTable.SetActive(false);
            curLeaf = null;
            ShowSciencePoint();
            return;
        }

        localSelfJsonData.sciencePoint -= curLeaf.listUpCost[curLeaf.curLevel];

        // The deduction and the raised saved level go out together in one SaveUserData call.
        ScienceTree_LeafRoot tem_leafRoot = JsonUtility.FromJson<ScienceTree_LeafRoot>(localSelfJsonData.scienceTreeCurLevel);
        ScienceTree_Leaf tem_Leaf = FileController.FindLeaf(ref tem_leafRoot, curLeaf.markID);
        tem_Leaf.curLevel++;
        localSelfJsonData.scienceTreeCurLevel = JsonUtility.ToJson(tem_leafRoot);
        PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);
        // The in-memory level is raised to match the save; UpdateIcon then refreshes this leaf and
        // every later one in its chain.
        curLeaf.curLevel++;
        curLeaf.UpdateIcon();
        curLeaf = null;
        GameSoundController._instance.PlayTalentUp();
        Cancel();

        // SetFamilyLevel runs before ShowFamilyLevel and the unlock checks, which read
        // GameDataController.familyLevel.
        FileController.SetFamilyLevel();
        ShowFamilyLevel();

        CheckUnlockHeirloom();
        GameDataController._instance.m_QualifyingController.CheckUnlockQualifying();
        CheckUnlockFamilyInfluence();
        
        GameDataController._instance.m_GameStrartController.RefreshScienceButton();

        ShowSciencePoint();
    }
    public void Cancel()
    {
        // Also restores the buy buttons that the locked and max-level views hid.
        curLeaf = null;
        objCostTable.SetActive(false);
        objCost.SetActive(true);
        objCost_Ok.SetActive(true);
        objCost_Cancel.SetActive(true);
        objCost_OnlyLook.SetActive(false);
        objHint.SetActive(false);
    }


    /// <summary>
    /// 激活科技树事件
    /// </summary>
    public void ActScienceTree()
    {
        // Delegates are attached on the first call only; every call then runs each leaf's delegate
        // down every column.
        if (!tag_SetLeafEvent)
        {
            tag_SetLeafEvent = true;
            foreach (var item in dicAllTrees)
            {
                item.Value[0].SetSpecialEvent();
            }
        }
        foreach (var item in dicAllTrees)
        {
            item.Value[0].ActSpecialEvent();
        }
    }

    /// <summary>
    /// Shows at most one notice per call, in this order: a queued message, the points ad tab, the
    /// diamond text. Otherwise it hides the hint and, when tag_TestIOS is set and tag_ShowStore was
    /// raised, opens the store tab chosen by tabType.
    /// </summary>
    public void ShowHit()
    {
        if (listOtherMsg.Count != 0)
        {
            txHint.text = listOtherMsg[0];
            objHint.SetActive(true);
            // Removing after display shows each queued message once; the rest wait for later
            // calls.
            listOtherMsg.RemoveAt(0);
            return;
        }

        if (tag_NotEnough)
        {
            tag_NotEnough = false;
            objAdTab.SetActive(true);
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        if (tag_NotEnough_diamond)
        {
            tag_NotEnough_diamond = false;
            txHint.text = LanguageController.GetText("tx_code_heirloomNotEnoughDiamond");
            objHint.SetActive(true);
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        objHint.SetActive(false);
        if (!GameDataController._instance.tag_TestIOS)
        {

        }
        else
        {
            if (tag_ShowStore)
            {
                tag_ShowStore = false;
                if (tabType == TabType_OutLine.Diamond)
                {
                    m_StoreCtrl.ShowStoreDiamond();
                }
                else if (tabType == TabType_OutLine.Talent)
                {
                    m_StoreCtrl.ShowStoreTalent();
                }
                objCostTable.SetActive(false);
            }

        }

    }
    /// <summary>
    /// 重置打开商店的标记
    /// </summary>
    public void ResetOpenStoreTag()
    {
        tag_ShowStore = false;
    }

    public int GetScienceTreeUnlockCount()
    {
        int i = 0;

        foreach (ScienceTreeSonData item in GameDataController.ScienceTree_Datas)
        {
            if (item.curLevel > 0)
            {
                i++;
            }
        }

        return i;
    }

    /// <summary>
    /// Plays the click sound and returns true when influence is unlocked by family level, the saved
    /// flag or the test flag; otherwise shows the unlock hint and returns false.
    /// </summary>
    public bool ShowFamilyInfluence()
    {
        int familyInfluence = 0;

        GameSoundController._instance.PlayOnClickButtonSound();

        if (familyInfluence == 0)
        {
            int familyLevel = GameDataController.familyLevel;
            LocalSelfJsonData lcData = PlayerPrfsTools.PlayData;
            if (familyLevel >= unlockInfluenceLv || lcData.tag_unlockFamilyInfluence || tag_testInfluence)
            {
                return true;
            }
            else
            {
                txHint.text = LanguageController.GetText("tx_code_unlockScienceInfluence");
                objHint.SetActive(true);
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Same check as ShowFamilyInfluence for heirlooms, against unlockHeirloomLv and the saved
    /// heirloom flag.
    /// </summary>
    public bool ShowHeirloom()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        if (tag_testHeirloom)
        {
            return true;
        }
        int familyLevel = GameDataController.familyLevel;
        LocalSelfJsonData lcData = PlayerPrfsTools.PlayData;
        if (familyLevel >= unlockHeirloomLv || lcData.tag_unlockHeirloom || tag_testHeirloom)
        {
            return true;
        }
        else
        {
            txHint.text = LanguageController.GetText("tx_code_unlockHeirloom");
            objHint.SetActive(true);
            return false;
        }

    }
    /// <summary>
    /// Toggles both lock overlays on every call; the first time family level reaches
    /// unlockInfluenceLv it saves the unlock flag, queues the guide for OnGUI and moves
    /// tfBtnContent.
    /// </summary>
    public void CheckUnlockFamilyInfluence()
    {
        
        int familyLevel = GameDataController.familyLevel;
        LocalSelfJsonData lcData = PlayerPrfsTools.PlayData;
        if (familyLevel >= unlockInfluenceLv || tag_testInfluence || lcData.tag_unlockFamilyInfluence)
        {
            objFamilyiInfluenceLock.SetActive(false);
            objFamilyiMarketLock.SetActive(false);
        }
        else
        {
            objFamilyiInfluenceLock.SetActive(true);
            objFamilyiMarketLock.SetActive(true);
        }
        // Once the saved flag is set the method returns before saving, so the one-time steps run
        // once.
        if (lcData.tag_unlockFamilyInfluence)
        {
            return;
        }
        else
        {
            if (familyLevel >= unlockInfluenceLv)
            {
                lcData.tag_unlockFamilyInfluence = true;
                tag_showFamilyInfluenceGuid = true;
                float posY = tfBtnContent.position.y;
                float posZ = tfBtnContent.position.z;
                tfBtnContent.position = new Vector3(371.8f,posY,posZ);
            }
        }
        PlayerPrfsTools.Instance.SaveUserData(lcData);
    }
    public void CheckUnlockHeirloom()
    {
        int familyLevel = GameDataController.familyLevel;
        LocalSelfJsonData lcData = PlayerPrfsTools.PlayData;
        if (familyLevel >= unlockHeirloomLv || tag_testHeirloom || lcData.tag_unlockHeirloom)
        {
            objHeirloomLock.SetActive(false);
        }
        else
        {
            objHeirloomLock.SetActive(true);
        }

        if (lcData.tag_unlockHeirloom)
        {
            return;
        }
        else
        {
            // On first reaching unlockHeirloomLv the unlock message is queued and shown through
            // ShowHit, and the flag is saved so it does not show again.
            if (familyLevel >= unlockHeirloomLv)
            {
                string _msg = string.Format(LanguageController.GetText("tx_code_unlockHeirloomUI"));
                listOtherMsg.Add(_msg);
                ShowHit();
                lcData.tag_unlockHeirloom = true;
            }
        }
        PlayerPrfsTools.Instance.SaveUserData(lcData);
    }
    public void CloseTalent()
    {
        // A false result from GoodsSelect.Close keeps the screen open.
        if (!m_GoodsSelect.Close())
        {
            return;
        }
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Bound to the guide button in CreateTree; stores that the tree guide is done.
    /// </summary>
    private void SetGuidFinish()
    {
        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
        localSelfJsonData.tag_scienceTreeGuid = true;
        PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);
    }

    private void ShowFamilyLevel()
    {
        txFamilyLevel.text = string.Empty + GameDataController.familyLevel + string.Empty;
    }

    /// <summary>
    /// Opens this screen on the heirloom tab and hides the store.
    /// </summary>
    public void ShowHeirloomTab()
    {
        this.gameObject.SetActive(true);
        m_ScienceTreeTabBtnController.ShowCurTab(m_ScienceTreeTabButtonBase_heirloom);
        GameDataController._instance.m_StoreCtrl.gameObject.SetActive(false);
    }

    /// <summary>
    /// Test helper: adds points to the save, then refreshes the science button and the point
    /// display.
    /// </summary>
    public void TestAddScienceTreePoint(int Num = 500)
    {
        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
        localSelfJsonData.sciencePoint = localSelfJsonData.sciencePoint + Num;
        PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);
        GameDataController._instance.m_GameStrartController.RefreshScienceButton();
        ShowSciencePoint();
    }
    public void TestClearScienceTreePoint()
    {
        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
        localSelfJsonData.sciencePoint = 0;
        PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);
        GameDataController._instance.m_GameStrartController.RefreshScienceButton();
        ShowSciencePoint();
    }
    public void TestAddDiamond(int Num = 500)
    {
        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
        localSelfJsonData.diamond = localSelfJsonData.diamond + Num;
        PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);
        ShowDiamond();
    }
    public void TestClearDiamond()
    {
        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
        localSelfJsonData.diamond = 0;
        PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);
        ShowDiamond();
    }
    /// <summary>
    /// Runs the purchase-success path for a fixed product id with no payment, then hides the
    /// loading overlay.
    /// </summary>
    public void TestBuySciencePoint()
    {
        m_pay.PuchaseSuccess("voucher_skill_01", null);

        objLoading.SetActive(false);
    }

}

/// <summary>
/// 天赋价格类
/// </summary>
public class ScienceTreePoint
{
    public int ID;
    public long judgeValue;
    public int point;
}


/// <summary>
/// 天赋树josn解析类
/// </summary>
public class ScienceTreeSonData//科技树数据类
{
    public int ID;
    /// <summary>
    /// Key for this leaf's saved level, looked up with FileController.FindLeaf.
    /// </summary>
    public int markID;
    public string name;
    public int treeFatherID;
    /// <summary>
    /// Compared with dicTreeCount to pick the prefab; a value of 1 keeps ShowSkillMsg from treating
    /// the leaf as locked.
    /// </summary>
    public int treeSonID;
    /// <summary>
    /// Holds a '？' placeholder that ShowSkillMsg splits on or replaces with level values.
    /// </summary>
    public string explanation;
    public int treeID;
    public string normalIconPath;
    public string highIconPath;

    public int maxLevel;
    public int minLevel;
    public int curLevel;

    public Sprite spHighIcon;
    public Sprite spNormalIcon;
    public Sprite spHighBg;
    public Sprite spDefaultBg;
    public Sprite spQuestionMarkIcon;

    public UnityEngine.UI.Image imgIcon;
    public UnityEngine.UI.Image imgBg;


    /// <summary>
    /// Property per level at index level - 1, turned into text by string concatenation.
    /// </summary>
    public ArrayList listLevelProperty = new ArrayList();
    /// <summary>
    /// Cost per level: index curLevel is the next price, and refunds add indices 0 to curLevel - 1.
    /// </summary>
    public List<int> listUpCost = new List<int>();

    public Material mt_Grey;

    public GameObject objLeaf;
    public UnityEngine.UI.Button btn;
    public Text txSkillName;
    public Text txLevel;

    public string fieldType;

    public ScienceTreeController scienceTreeController;

    public ScienceTreeSpecialEvent scienceTreeSpecialEvent;

    /// <summary>
    /// Neighbours in the same column, set by CreateTree; null at the ends of the chain.
    /// </summary>
    public ScienceTreeSonData formerLeaf;
    public ScienceTreeSonData nextLeaf;

    public delegate void delSpecial(ScienceTreeSonData stc);
    /// <summary>
    /// Attached through scienceTreeSpecialEvent.GetSpecialEvent and run by ActSpecialEvent only
    /// when not null.
    /// </summary>
    public delSpecial delSpecialEvent;

    /// <summary>
    /// Refreshes this leaf, then recurses into nextLeaf. A leaf above level 0 shows its icon in
    /// colour and lights its former leaf's background; at 0 the icon is greyed with mt_Grey. Its
    /// own background is lit only when nextLeaf has a level.
    /// </summary>
    public void UpdateIcon()
    {
        // Exactly level 10 is labelled Max; any other level is shown as a number.
        if (curLevel == 10)
        {
            txLevel.text = "Max";
        }
        else
        {
            txLevel.text = string.Empty + curLevel + string.Empty;
        }


        if (curLevel > 0)
        {
            imgIcon.material = null;
            imgIcon.sprite = spHighIcon;
            if (formerLeaf != null)
            {
                formerLeaf.imgBg.sprite = spHighBg;
            }
        }
        else
        {
            imgIcon.sprite = spHighIcon;
            imgIcon.material = mt_Grey;
        }

        if (nextLeaf != null)
        {

            if (nextLeaf.curLevel > 0)
            {
                imgBg.sprite = spHighBg;
            }
            else
            {
                imgBg.sprite = spDefaultBg;
            }

            nextLeaf.UpdateIcon();
        }
    }



    public void ResetLevel()
    {
        curLevel = 0;
    }

    /// <summary>
    /// Lets scienceTreeSpecialEvent attach a delegate to this leaf, then recurses, so one call on a
    /// head covers the whole column.
    /// </summary>
    public void SetSpecialEvent()
    {
        scienceTreeSpecialEvent.GetSpecialEvent(this);
        if (nextLeaf != null)
        {
            nextLeaf.SetSpecialEvent();
        }
    }
    /// <summary>
    /// Runs this leaf's delegate, then every later leaf's in chain order.
    /// </summary>
    public void ActSpecialEvent()
    {
        if (delSpecialEvent != null)
        {
            delSpecialEvent(this);
        }
        if (nextLeaf != null)
        {
            nextLeaf.ActSpecialEvent();
        }
    }
}
