/// <summary>
/// 满腹经纶的年轻人
/// </summary>
public class Appointment_Ps_ArtisticYoungPeople : Appointment_Person
{
    public bool blYoung;//年龄显示为18

    /// <summary>
    /// 满腹经纶技能：激发灵感，随机获得一笔钱（10万~30万）
    /// </summary>
    public void Skill()
    {
        Player player = GameDataController._instance.m_Player;
        player.money += UnityEngine.Random.Range(10, 31) * 10000;
        player.SetYearCount();
    }
}
