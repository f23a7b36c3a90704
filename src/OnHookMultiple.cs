using UnityEngine;
/// <summary>
/// 继承的数据
/// </summary>
public class OnHookMultiple {

    /// <summary>
    /// 资料卡ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 加成
    /// </summary>
    public double addition;
    /// <summary>
    /// 达成的特需条件，为空就是永久继承
    /// </summary>
    public string qualifyingName = string.Empty;
    /// <summary>
    /// 达成特殊条件的进度
    /// </summary>
    public float achievementJudge = 1;
}
