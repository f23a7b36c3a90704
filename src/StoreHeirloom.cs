/*
 * Builds the heirloom tab of the shop on the first enable, one slot per treasure that is not a
 * qualifying reward. Each slot's button buys its own treasure. A purchase checks diamonds, deducts
 * the cost and adds a freshly rolled copy to the owned list. It then saves and refreshes the
 * diamond display and the heirloom UI. RollTreasure copies the table entry and fills it with
 * weighted random properties, using Roll to pick indices by weight.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店的传家宝页签：用钻石购买传家宝，购买时随机它的属性
/// </summary>
public class StoreHeirloom : MonoBehaviour
{
    /// <summary>
    /// Makes slots get instantiated only once. Later enables reuse them instead of adding
    /// duplicates under tfContent.
    /// </summary>
    private bool tag_init;

    public Transform tfContent;
    public GameObject objHeirloomPre;

    private void OnEnable()
    {
        if (!tag_init)
        {
            tag_init = true;
            Init();
        }
    }

    //加载出售的传家宝（血脉奖励不出售）
    private void Init()
    {
        foreach (HeirloomTreasureData data in GameDataController.m_HeirloomTreasureData.Values)
        {
            if (data.tag_qualifyinReward)
            {
                continue;
            }
            GameObject obj = GameObject.Instantiate(objHeirloomPre, tfContent);
            StoreGoodsHeirloom script = obj.GetComponent<StoreGoodsHeirloom>();
            script.SetMsg(data);
            // The foreach variable is fresh on every iteration, so each button's lambda buys the
            // treasure of its own slot.
            script.btn.onClick.AddListener(() => BuyHeirloom(data));
        }
    }

    //购买传家宝：钻石不足时提示，否则扣除钻石，随机属性后加入拥有的传家宝并保存
    public void BuyHeirloom(HeirloomTreasureData p_data)
    {
        LocalSelfJsonData m_userData = PlayerPrfsTools.PlayData;
        // When diamonds are short, the purchase stops and only a hint is shown. Nothing is
        // deducted, added or saved.
        if (m_userData.diamond < p_data.cost)
        {
            GameDataController._instance.m_ScienceTreeController.tag_NotEnough_diamond = true;
            GameDataController._instance.m_ScienceTreeController.ShowHit();
            return;
        }
        GameSoundController._instance.PlayAddMoneySound();
        // Order matters: the cost comes off and the treasure is added before the save, so the
        // written data includes both.
        m_userData.diamond -= p_data.cost;
        GameDataController.m_curHeirloomTreasureData.Add(RollTreasure(p_data));
        PlayerPrfsTools.Instance.WriteHeirloomTreasureData(m_userData);
        GameDataController._instance.m_GameStrartController.ShowDiamond();
        GameDataController._instance.m_HeirloomCtrl.InitUI();
    }

    /// <summary>
    /// 新的传家宝：属性按权重不重复地抽取，品级按铜、银、金的权重，数值在该品级的范围内。
    /// 表里没有新宝物的属性条数，取代码允许的最多六条（六条全金时显示满级图标）
    /// </summary>
    public static HeirloomTreasureData RollTreasure(HeirloomTreasureData p_data)
    {
        // A JSON round trip produces a separate object, so adding properties leaves the table
        // entry untouched. Any properties the template already has count toward the six.
        HeirloomTreasureData newData = JsonUtility.FromJson<HeirloomTreasureData>(JsonUtility.ToJson(p_data));
        GameDataController gdc = GameDataController._instance;
        // A working copy of the property table. Removing each pick keeps a type from appearing
        // twice, and the loop ends at six properties or an empty pool.
        List<HeirloomPropertyData> listPool = new List<HeirloomPropertyData>(GameDataController.m_HeirloomPropertyData);
        while (newData.listProperty.Count < 6 && listPool.Count > 0)
        {
            HeirloomPropertyData property = listPool[Roll(listPool.ConvertAll(p => p.weight))];
            listPool.Remove(property);
            // The rolled index 0, 1 or 2 is cast to HeirloomPropertyLevel and also used to pick
            // its bounds below, so the weight order must match copper, silver, gold.
            HeirloomPropertyLevel level = (HeirloomPropertyLevel)Roll(new List<int> { gdc.heirloom_rollCopper, gdc.heirloom_rollSilver, gdc.heirloom_rollGold });
            int[] range = { property.copperMin, property.copperMax, property.silverMin, property.silverMax, property.goldMin, property.goldMax };
            HeirloomCurProperty curProperty = new HeirloomCurProperty();
            curProperty.level = level;
            // Level index times two selects the min, and the next entry the max. Random.Range
            // excludes its integer max, so the +1 includes it. For example, silver with bounds 10
            // to 20 reads range[2]=10 and range[3]+1=21, giving 10 to 20.
            curProperty.value = Random.Range(range[(int)level * 2], range[(int)level * 2 + 1] + 1);
            curProperty.prefix = property.prefix;
            curProperty.suffix = property.suffix;
            curProperty.coefficient = property.coefficient;
            curProperty.type = property.type;
            newData.listProperty.Add(curProperty);
        }
        return newData;
    }

    //按权重抽取，返回抽中的下标
    private static int Roll(List<int> listWeight)
    {
        // Sums the weights. For weights {5,3,2}, all=10 and rand is 0 to 9. A rand of 6 becomes 1
        // after the first step and -2 after the second, so index 1 is returned.
        int all = 0;
        foreach (int weight in listWeight)
        {
            all += weight;
        }
        // A weight of zero never takes rand below zero on its own step, so such an entry is
        // skipped unless the fallback below picks it.
        int rand = Random.Range(0, all);
        for (int i = 0; i < listWeight.Count; i++)
        {
            rand -= listWeight[i];
            if (rand < 0)
            {
                return i;
            }
        }
        // Reached only if subtracting every weight never went below zero; the last index is then
        // returned.
        return listWeight.Count - 1;
    }
}
