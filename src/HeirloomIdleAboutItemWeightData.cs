/*
 * Weighted pick candidate; IdleAbout_GetTatgetID fills rollRate and returns relationID.
 */
using UnityEngine;

public class HeirloomIdleAboutItemWeightData : MonoBehaviour
{
    public int ID;
    public int relationID;
    public float weight;
    public float rollRate;
    public string name = string.Empty;
}
