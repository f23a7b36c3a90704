/*
 * Holds one reunion type's ID, display name, ranking criterion, weight and rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassmatesReunionTypeData
{
    public int ID;
    public string name;
    public ClassmatesReunionSort sort;
    public int weight;
    public int rate;
}
