/// <summary>
/// Splits a requested count of managers across a chain of tiers, taking from each tier's remaining
/// supply before passing any shortfall on. Init must run before Cal: it resets factCost to 0 on
/// every linked node and fills surplus from LocalSelfJsonData as owned minus in-state minus already
/// spent. The None and Ordinary types keep their previous surplus. Cal then fills factCost from the
/// head downward.
/// </summary>
public class OnHookCalManagerCost
{
    public OnHookManager_Type type;//类型
    public int factCost;//实际花费
    public int surplus;//剩余可消费量
    public OnHookCalManagerCost nextCal;

    public void Init(LocalSelfJsonData ls)//初始化
    {
        factCost = 0;
        switch (type)
        {
            case OnHookManager_Type.None:
                break;
            case OnHookManager_Type.Ordinary:
                break;
            case OnHookManager_Type.Millionaire:
                surplus = ls.millionaireTime - ls.m_OnHookManagerState.Millionaire - ls.costMillionaire;//剩余可消耗的总量 = 总量 - 状态 - 花费
                break;
            case OnHookManager_Type.Multimillionaire:
                surplus = ls.multimillionaireTime - ls.m_OnHookManagerState.Multimillionaire - ls.costMultiMillionaire;
                break;
            case OnHookManager_Type.Billionaire:
                surplus = ls.oneHundredMillion - ls.m_OnHookManagerState.Billionaire - ls.costBillionaire;
                break;
            default:
                break;
        }
        if (nextCal != null)
        {
            nextCal.Init(ls);
        }
    }
    public void Cal(int pTargetNum)//计算消耗量
    {
        // Example: surplus 3, target 5 gives needCost 2, so this tier records 3 and the next gets
        // Cal(2); if that tier holds 4, needCost is -2 and it records 2. Tiers below the one that
        // covers the rest keep the 0 set by Init.
        int needCost = pTargetNum - surplus;//计算所需要消耗的量 = 目标量 - 剩余可消耗的总量
        if (needCost <= 0)
        {
            factCost = pTargetNum;//所需消耗量如果小于等于0的话，直接将消耗量记作目标等级即可
        }
        else
        {
            factCost = surplus;//所需消耗量如果大于0的话，这里就记作剩余量，然后将index值往下层传递
            if (nextCal != null)
            {
                nextCal.Cal(needCost);//看看是否有下一层级，记作递归吧
            }
        }
    }
}
