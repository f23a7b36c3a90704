/// <summary>
/// 一个子女：年龄、性格与六种特质、当前学校或工作、资产
/// </summary>
public class Child
{
    public string name;
    public bool isBoy;
    /// <summary>
    /// NextYear adds one each year; schools, the university exam and independence are tied to exact
    /// ages.
    /// </summary>
    public int age;
    /// <summary>
    /// 当前学校名或工作名
    /// </summary>
    public string curStage = string.Empty;
    /// <summary>
    /// Set only at independence, then read every year for earnings and after a bankruptcy.
    /// </summary>
    public JobData job;
    /// <summary>
    /// Grows by the job's earning each year after independence and rises, falls or resets with the
    /// company.
    /// </summary>
    public long asset;
    public bool tag_grownUp;
    //性格，出生时从性格表中抽取，决定特质的初始值与每年的变化
    public CharacterData character;
    //特质（0~10）：调查、艺术、社会、企业家、传统、实际
    public float investigative;
    public float artistic;
    public float social;
    public float enterprising;
    public float conventional;
    public float realistic;
    //没考上大学或大学毕业，等待自立工作
    public bool tag_readyForWork;
    //创业的公司名，空表示没有创业
    public string companyName = string.Empty;
}
