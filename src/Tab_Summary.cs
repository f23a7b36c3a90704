/*
 * Summary tab that can always be shown. Leaving it for the influence or influence mark tab depends
 * on ShowFamilyInfluence, and leaving it for the heirloom tab depends on ShowHeirloom. Any other
 * target, null included, passes.
 */
using UnityEngine;

public class Tab_Summary : ScienceTreeTabButtonBase
{

    public ScienceTreeController m_ScienceTreeController;
    public ScienceTreeTabButtonBase InfluenceTab;
    public ScienceTreeTabButtonBase InfluenceMarkTab;
    public ScienceTreeTabButtonBase HeirloomTab;

    public override bool ShowCondition(ScienceTreeTabButtonBase targetTab = null)
    {
        return true;
    }

    public override bool HideCondition(ScienceTreeTabButtonBase targetTab = null)
    {
        if(targetTab == InfluenceTab ||
            targetTab == InfluenceMarkTab) {
            return m_ScienceTreeController.ShowFamilyInfluence();
        }else if(targetTab == HeirloomTab) {
            return m_ScienceTreeController.ShowHeirloom();
        }

        return true;
    }

}
