/*
 * A tab that can only be switched to while the science tree's ShowHeirloom check returns true.
 */
using UnityEngine;
using UnityEngine.UI;


public class TabBase_OutLine_StoreHeirloom : TabBase_OutLine
{
    public override bool ShowCondition(TabBase_OutLine targetTab)
    {
        return GameDataController._instance.m_ScienceTreeController.ShowHeirloom();
    }
}
