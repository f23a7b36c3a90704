/// <summary>
/// 工作数据
/// </summary>
public class JobData
{
    public int ID;
    public int jobID;
    public string name;
    public CharactorSort charactorSort;
    /// <summary>
    /// Six scores matching the six JobChoose categories; nothing here limits their range.
    /// </summary>
    public int investigative;
    public int artistic;
    public int social;
    public int enterprising;
    public int conventional;
    public int realistic;
    public int min;
    public int max;
    public long earning;//收入
    public float levelValue;
}
