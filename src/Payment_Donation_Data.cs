/*
 * Holds one donation's cost, its reputation and health effects, and its button.
 */
using UnityEngine;

/// <summary>
/// 捐赠数据
/// </summary>
public class Payment_Donation_Data
{
    public string name;
    public long money;
    public int reputarion;//名声
    public int health;//健康

    public GameObject objBtn;//对应的按钮
}
