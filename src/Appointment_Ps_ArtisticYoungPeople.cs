/// <summary>
/// 满腹经纶的年轻人
/// </summary>
public class Appointment_Ps_ArtisticYoungPeople : Appointment_Person
{
    /// <summary>
    /// Marry sets this and Divorce clears it.
    /// </summary>
    public bool blYoung;//年龄显示为18

    /// <summary>
    /// 结婚：永葆青春，年龄显示为18
    /// </summary>
    public override void Marry()
    {
        base.Marry();
        blYoung = true;
    }

    public override void Divorce()
    {
        base.Divorce();
        blYoung = false;
    }

    /// <summary>
    /// 满腹经纶技能：激发灵感，随机获得一笔钱（10万~30万）
    /// </summary>
    public void Skill()
    {
        Player player = GameDataController._instance.m_Player;
        // Random.Range(10, 31) yields 10 to 30, so the gain is 100,000 to 300,000 in steps of
        // 10,000.
        player.money += UnityEngine.Random.Range(10, 31) * 10000;
        player.SetYearCount();
    }
}
