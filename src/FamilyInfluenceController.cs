/*
 * Builds the family-influence nodes once, chains them in table order, and lets the player spend
 * saved talent points on a node whose predecessor is unlocked. Each unlock is written into the
 * save, where the leaf list is stored as a JSON string, and saved at once. ReturnPoint refunds and
 * removes the leaves listed for deletion. SetItemSpecialEvent binds each node's special event
 * once, and ActItemSpecialEvent runs the events of unlocked nodes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 家族势力
/// </summary>
public class FamilyInfluenceController : MonoBehaviour
{
    public Sprite spDefaultBg;//未激活背景
    public Sprite spActivetBg;//激活背景
    public FamilyInfluenceSpecialEvent m_FamilyInfluenceSpecialEvent;
    public ScienceTreeController m_ScienceTreeController;
    public Transform tfContent;
    public GameObject objItemPre;
    public Material mt_Gray;

    /// <summary>
    /// Guards SetItemSpecialEvent so that each node's event is bound at most once.
    /// </summary>
    private bool tag_SetItemEvent;
    /// <summary>
    /// Set on the first enable; the nodes are created only then and reused on later enables.
    /// </summary>
    private bool tag_InitItems;

    private void OnEnable()
    {
        //节点只生成一次，按表的顺序连成一条
        if (tag_InitItems)
        {
            return;
        }
        tag_InitItems = true;
        List<FamilyInfluenceItem> list = GameDataController.FamilyInfluenceItem_Data;
        for (int i = 0; i < list.Count; i++)
        {
            FamilyInfluenceItem item = list[i];
            item.obj_pre = objItemPre;
            item.mt_Gray = mt_Gray;
            item.objItem = Instantiate(objItemPre, tfContent);
            item.img_bg = item.objItem.GetComponent<Image>();
            // Child 0 of the prefab must carry both the icon Image and the Button, and child 1 the
            // name Text.
            item.icon = item.objItem.transform.GetChild(0).GetComponent<Image>();
            item.btn = item.objItem.transform.GetChild(0).GetComponent<Button>();
            item.txName = item.objItem.transform.GetChild(1).GetComponent<Text>();
            item.txName.text = item.name;
            // item is declared inside the loop, so each lambda captures its own node rather than
            // the last one.
            item.btn.onClick.AddListener(() => { UnlockItem(item); });
            if (i > 0)
            {
                item.formerLeaf = list[i - 1];
                // Links each node to its neighbours in both directions; the first node has no
                // formerLeaf.
                list[i - 1].nextLeaf = item;
            }
        }
        // UpdateIcon is called on the first node only, both here and after an unlock.
        list[0].UpdateIcon();
    }

    /// <summary>
    /// 花费天赋点解锁节点（前一个节点解锁后才能解锁），下一局开局生效
    /// </summary>
    private void UnlockItem(FamilyInfluenceItem item)
    {
        // A node that is already unlocked ignores further clicks; this method only takes a node
        // from level 0 to 1.
        if (item.curLevel > 0)
        {
            return;
        }
        // Blocks unlocking out of order: the first node has no predecessor and can always be
        // unlocked, while any other node needs the previous one above level 0.
        if (item.formerLeaf != null && item.formerLeaf.curLevel == 0)
        {
            m_ScienceTreeController.txHint.text = LanguageController.GetText("tx_code_FamilyInfluenceNeedFormer");
            m_ScienceTreeController.objHint.SetActive(true);
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
        // When points are short, the science-tree panel shows its shortage hint and nothing is
        // spent.
        if (localSelfJsonData.sciencePoint < item.cost)
        {
            m_ScienceTreeController.tag_NotEnough = true;
            m_ScienceTreeController.ShowHit();
            return;
        }
        // The deduction and the leaf level change go into the same save object and are written in
        // a single SaveUserData call.
        localSelfJsonData.sciencePoint -= item.cost;
        // The leaf list is parsed from the string, changed, and serialized back into the same
        // field.
        FamilyInfluenceItem_Root root = JsonUtility.FromJson<FamilyInfluenceItem_Root>(localSelfJsonData.familyInfItemCurLevel);
        FileController.FindFamilyInfluenceLeaf(ref root, item.markID).curLevel = 1;
        localSelfJsonData.familyInfItemCurLevel = JsonUtility.ToJson(root);
        PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);
        // The node in memory is updated to match the stored level, so the icons refresh correctly.
        item.curLevel = 1;
        GameDataController.FamilyInfluenceItem_Data[0].UpdateIcon();
        GameSoundController._instance.PlayTalentUp();
        m_ScienceTreeController.ShowSciencePoint();
        GameDataController._instance.m_GameStrartController.RefreshScienceButton();
    }

    /// <summary>
    /// 返还已删除的家族势力花费的天赋点，并从存档中移除这些叶子
    /// </summary>
    public void ReturnPoint()
    {
        LocalSelfJsonData localSelfJsonData = PlayerPrfsTools.PlayData;
        FamilyInfluenceItem_Root root = JsonUtility.FromJson<FamilyInfluenceItem_Root>(localSelfJsonData.familyInfItemCurLevel);

        foreach (FamilyInfluenceItem item in GameDataController.FamilyInfluence_DeleteLeaves_Datas)
        {
            FamilyInfluenceItem_leaf leaf = FileController.FindFamilyInfluenceLeaf(ref root, item.markID);
            // The refund is cost times the stored level, so a leaf at level 0 gives nothing back;
            // the leaf is then removed from the saved list.
            localSelfJsonData.sciencePoint += item.cost * leaf.curLevel;
            root.listAllLeaves.Remove(leaf);
        }

        localSelfJsonData.familyInfItemCurLevel = JsonUtility.ToJson(root);
        PlayerPrfsTools.Instance.SaveUserData(localSelfJsonData);
    }

    /// <summary>
    /// 给家族势力绑定特殊事件
    /// </summary>
    public void SetItemSpecialEvent()
    {
        //特殊事件只绑定一次，否则会执行多次
        if (tag_SetItemEvent)
        {
            return;
        }
        tag_SetItemEvent = true;
        foreach (FamilyInfluenceItem item in GameDataController.FamilyInfluenceItem_Data)
        {
            item.m_FamilyInfluenceSpecialEvent = m_FamilyInfluenceSpecialEvent;
            item.SetSpecialEvent();
        }
    }

    /// <summary>
    /// 执行已激活的家族势力特殊事件
    /// </summary>
    public void ActItemSpecialEvent()
    {
        foreach (FamilyInfluenceItem item in GameDataController.FamilyInfluenceItem_Data)
        {
            // Only nodes above level 0 act; SetItemSpecialEvent must run first so that each node
            // has its event component.
            if (item.curLevel > 0)
            {
                item.ActSpecialEvent();
            }
        }
    }
}
