/// <summary>
/// 住院概率（健康值不高于hp时的概率）
/// </summary>
public class InHospitalRate
{
    public int ID;
    public int hp;
    public int rate;
}
