/// <summary>
/// 挂机新手引导步骤(存档)
/// </summary>
public enum OnHookGuidStep
{
    None,
    Step1,//点击产业的经理按钮
    Step2,//选择经理
    Step3,//点击挂机效率按钮
    Step4,//获得效率加成或关闭
    /// <summary>
    /// Any step past Step4 falls to FinishGuid in OnHookGuid.ActGuid.
    /// </summary>
    Finish,//引导完成
}
