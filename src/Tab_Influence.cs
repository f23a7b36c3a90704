/*
 * Influence tab that keeps the base show and hide rules without change.
 */
using UnityEngine;

public class Tab_Influence : ScienceTreeTabButtonBase
{

    public override bool ShowCondition(ScienceTreeTabButtonBase targetTab = null)
    {
        return base.ShowCondition(targetTab);
    }

    public override bool HideCondition(ScienceTreeTabButtonBase targetTab = null)
    {
        return base.HideCondition(targetTab);
    }

}
