/*
 * Heirloom tab that can be shown only when ScienceTreeController.ShowHeirloom returns true, while
 * hiding follows the base rule.
 */
using UnityEngine;

public class Tab_Heirloom : ScienceTreeTabButtonBase
{

    public ScienceTreeController m_ScienceTreeController;

    public override bool ShowCondition(ScienceTreeTabButtonBase targetTab = null)
    {
        return m_ScienceTreeController.ShowHeirloom();
    }

    public override bool HideCondition(ScienceTreeTabButtonBase targetTab = null)
    {
        return base.HideCondition(targetTab);
    }

}
