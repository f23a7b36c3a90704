using UnityEngine;

/// <summary>
/// 家族势力
/// </summary>
public class FamilyInfluenceController : MonoBehaviour
{
    public Sprite spDefaultBg;//未激活背景
    public Sprite spActivetBg;//激活背景
    public FamilyInfluenceSpecialEvent m_FamilyInfluenceSpecialEvent;

    private bool tag_SetItemEvent;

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
            if (item.curLevel > 0)
            {
                item.ActSpecialEvent();
            }
        }
    }
}
