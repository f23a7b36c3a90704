/*
 * Passes a list of RMExampleData values to a RadarMap. Init stores the list and injects it,
 * Refresh injects the stored list again only when it is non-empty, and DoOnDestroy tears the map
 * down and drops the reference.
 */
using SpringGUI;
using System.Collections.Generic;
using UnityEngine;

public class RMExampleData
{
    public RMExampleData(float value)
    {
        this.value = value;
    }
    public float value { get; set; }
}

public class RadarMapExample : MonoBehaviour
{
    public RadarMap RadarMap1;
    private IList<RMExampleData> radarfour = new List<RMExampleData>();

    public void Init(IList<RMExampleData> radarfour)
    {
        this.radarfour = radarfour;
        RadarMap1.Inject<RMExampleData>(radarfour);
    }

    public void Refresh()
    {
        if (radarfour.Count > 0)
        {
            RadarMap1.Inject<RMExampleData>(radarfour);
        }
    }

    public void DoOnDestroy()
    {
        RadarMap1.My_OnDestroy();
        RadarMap1 = null;
    }
}
