/// <summary>
/// 一个子女：年龄、当前学校或工作、资产
/// </summary>
public class Child
{
    public string name;
    public bool isBoy;
    public int age;
    /// <summary>
    /// 当前学校名或工作名
    /// </summary>
    public string curStage = string.Empty;
    public JobData job;
    public long asset;
    public bool tag_grownUp;
}
