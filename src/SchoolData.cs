/// <summary>
/// 大学数据
/// </summary>
public class SchoolData
{
    public int ID;
    public string name;
    public int entranceGrade;//录取分数
    /// <summary>
    /// Six trait scores, one field each through realistic, stored as plain ints with no range
    /// enforced here.
    /// </summary>
    public int investigative;
    public int artistic;
    public int social;
    public int enterprising;
    public int conventional;
    public int realistic;
    public int min;
    public int max;
}
