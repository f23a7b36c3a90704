/// <summary>
/// 公司行业名
/// </summary>
public class CompanyNameData
{
    public string name;
    public CharactorSort charactorSort;
}
