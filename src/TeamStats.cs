/// <summary>
/// 球队属性：教练、进攻、中场、防守、环境
/// </summary>
public enum TeamStats
{
    /// <summary>
    /// Values run zero to four in declaration order, one below each suffix.
    /// </summary>
    coach_data_01,
    attack_data_02,
    midfield_data_03,
    defense_data_04,
    environment_data_05
}
