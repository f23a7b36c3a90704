/// <summary>
/// 家族势力引导步骤（文本键以整数值结尾，Step1 = 1）
/// </summary>
public enum GuidStep
{
    None,
    Step1,
    Step2
}
