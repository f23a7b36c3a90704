/// <summary>
/// 创业结果数据
/// </summary>
public class CompanyStateData
{
    public int ID;
    public string name;
    public CompanyState companyState;
    public int investigative;
    public int artistic;
    public int social;
    public int enterprising;
    public int conventional;
    public int realistic;
    /// <summary>
    /// min and max are plain ints, and nothing here enforces that min is not greater than max.
    /// </summary>
    public int min;
    public int max;
}
