/// <summary>
/// 竞争对手外号数据
/// </summary>
public class QualifyingRivalCharacter
{
    public int ID;
    public string levelName;
    /// <summary>
    /// Uses the same Qualifying_BigLevel enum that the settlement code reads from a level's
    /// fatherLevel.bigLevel.
    /// </summary>
    public Qualifying_BigLevel bigLv;
    public Qualifying_SmallLevel smallLv;
    public long initMoneyCoefficient;
    public int initMoneyMin;
    public int initMoneyMax;
    public float rushMin;
    public float rushMax;
    public float exRushMin;
    public float exRushMax;
    public int rushIncomeID;
    public int keepIncomeID;
    public int retiredMin;
    public int retiredMax;

    /// <summary>
    /// Both income fields hold QualifyingRivalIncomeRate objects, each carrying its own ID.
    /// </summary>
    public QualifyingRivalIncomeRate rushIncomeData;
    public QualifyingRivalIncomeRate keepIncomeData;
}
