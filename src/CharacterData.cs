/// <summary>
/// 子女性格数据（六种特质：调查、艺术、社会、企业家、传统、实际）
/// </summary>
public class CharacterData
{
    public int ID;
    public int itemID;
    public string name;

    /// <summary>
    /// These starting trait values are copied onto a new child at birth.
    /// </summary>
    public float init_investigative;
    public float init_artistic;
    public float init_social;
    public float init_enterprising;
    public float init_conventional;
    public float init_realistic;

    //计算符号
    public char cal_symbol_investigative;
    public char cal_symbol_artistic;
    public char cal_symbol_social;
    public char cal_symbol_enterprising;
    public char cal_symbol_conventional;
    public char cal_symbol_realistic;

    //变化值
    public float cg_investigative;
    public float cg_artistic;
    public float cg_social;
    public float cg_enterprising;
    public float cg_conventional;
    public float cg_realistic;
}
