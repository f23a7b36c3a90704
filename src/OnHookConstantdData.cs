/*
 * Serializable data for idle ("on hook") items: a per-level table row with cumulative level
 * thresholds and a time-reduction multiplier, the read-only original row of an item, one manager
 * slot, and the mutable save record of an item. OnHookItemSaveData.Init copies the static fields
 * from an OnHookItemOriData and keeps a reference to it. Both reset methods read countDown through
 * that reference, so Init must run before either of them. The reference is NonSerialized, so it is
 * null again after a save is loaded until Init is called.
 */
using System;

/// <summary>
/// 项目等级需要的经验值数据(不应改动任何数值,如果确认改动,需要清档)
/// </summary>
[Serializable]
public class OnHookItemLvData
{
    public int ID = default;
    /// <summary>等级</summary>
    public int Lv = default;
    /// <summary>累计等级</summary>
    public int cumulativeLv = default;
    /// <summary>时间刷新(减少)倍率</summary>
    public float timeReduction = default;
    /// <summary>上一等级数据</summary>
    public OnHookItemLvData formerLvData = default;
    /// <summary>下一等级数据</summary>
    public OnHookItemLvData nextLvData = default;
}

/// <summary>
/// 挂机项目原始数据(不应改任何数值,如果确认改动需要清档)
/// </summary>
[Serializable]
public class OnHookItemOriData
{
    /// <summary>ID</summary>
    public int ID = default;
    /// <summary>所属存档点</summary>
    public OnHookCheckPoint_Type checkPointType = default;
    /// <summary>名称</summary>
    public string name = string.Empty;
    /// <summary>解锁需要的金钱</summary>
    public double unlockMoney = default;
    /// <summary>时间</summary>
    public float countDown = default;
    /// <summary>最开始是的收益</summary>
    public double initIncome = default;
    /// <summary>可以雇佣的管家数量</summary>
    public int managerCount = 1;
    /// <summary>Qn 用于计算升级,见Excle </summary>
    public double Qn = default;
    /// <summary>b 用于计算升级,见Excle</summary>
    public double b = default;
    /// <summary>图标路径</summary>
    public string iconName = string.Empty;
    /// <summary>序号(屏幕上从上至下依次显示)用作排序</summary>
    public int num = default;
}

/// <summary>
/// 管理员
/// </summary>
[Serializable]
public class OnHookItemManager
{
    /// <summary>管理员等级</summary>
    public OnHookManager_Type type = default;
    /// <summary>对应管家加成数值</summary>
    public double additiong = default;
}

/// <summary>
/// 用于存储数据的类可动态改变数据
/// </summary>
[Serializable]
public class OnHookItemSaveData
{
    /// <summary>用来存储各种信息的原始数据</summary>
    [NonSerialized]
    private OnHookItemOriData m_oriData = null;
    /// <summary>ID</summary>
    public int ID = default;
    /// <summary>所属存档点</summary>
    public OnHookCheckPoint_Type checkPointType = default;
    /// <summary>制定这个Item的名字</summary>
    public string name = string.Empty;
    /// <summary>时间</summary>
    public float countDown = default;
    /// <summary>剩余时间(秒)</summary>
    public float surplusSec = default;
    /// <summary>收益额度</summary>
    public double income = default;
    /// <summary>附加期望值</summary>
    public double exAddition = default;
    /// <summary>时间刷新(减少)的倍率设置为float用来乘时间，double用来乘income</summary>
    public float countDownMul = 1;
    /// <summary>经理加成数值</summary>
    public double addition = 1;
    /// <summary>已解锁</summary>
    public bool tag_unlock = default;
    /// <summary>是否拥有管理员</summary>
    public bool tag_hasManager = default;
    /// <summary>等级</summary>
    public int curLv = 1;
    /// <summary> 单个项目的附加值</summary>
    public double soloAdditionMul = 1;

    /// <summary>管理员1</summary>
    public OnHookItemManager manager1 = new OnHookItemManager();
    /// <summary>管理员2</summary>
    public OnHookItemManager manager2 = new OnHookItemManager();
    /// <summary>管理员3</summary>
    public OnHookItemManager manager3 = new OnHookItemManager();

    /// <summary>
    /// 初始化，读表之后调这个方法
    /// </summary>
    public void Init(OnHookItemOriData oriData)
    {
        // Kept only for the reset methods. It is not saved, so a freshly deserialized record has
        // it null until Init runs again.
        this.m_oriData = oriData;
        this.ID = oriData.ID;
        this.checkPointType = oriData.checkPointType;
        this.name = oriData.name;
        // Only countDown and income are taken from the table. curLv, unlock state, managers and
        // the multipliers are left as they are, so saved progress survives a repeated Init.
        countDown = oriData.countDown;
        income = oriData.initIncome;
    }

    /// <summary>
    /// 重置管理员
    /// </summary>
    public void ResetManager()
    {
        // Fresh slots hold the default type and an additiong of 0. Any list built earlier from
        // manager1..manager3, such as OnHookItem.listManager, still holds the old objects until it
        // is rebuilt.
        manager1 = new OnHookItemManager();
        manager2 = new OnHookItemManager();
        manager3 = new OnHookItemManager();
        tag_hasManager = false;
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void ResetDataIn()
    {
        // The "In" reset clears level and timing but keeps tag_unlock and the managers.
        // ResetDataOut below also relocks the item and clears its managers.
        curLv = 1;
        // The remaining time becomes one full cycle at multiplier 1, which matches countDownMul
        // being set back to 1 on the next line.
        surplusSec = m_oriData.countDown;
        countDownMul = 1;
        soloAdditionMul = 1;
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void ResetDataOut()
    {
        // The full reset: locked, level 1, no managers, full cycle, and both multipliers back to
        // 1.
        tag_unlock = false;
        curLv = 1;
        ResetManager();
        surplusSec = m_oriData.countDown;
        countDownMul = 1;
        soloAdditionMul = 1;
    }
}
