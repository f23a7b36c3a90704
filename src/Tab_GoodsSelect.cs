/*
 * Goods selection tab; leaving it succeeds only when GoodsSelect.Close accepts, which needs eight
 * goods selected and then saves them.
 */
using UnityEngine;

public class Tab_GoodsSelect : ScienceTreeTabButtonBase {

    public GoodsSelect m_GoodsSelect;

    public override bool ShowCondition(ScienceTreeTabButtonBase targetTab = null)
    {
        return base.ShowCondition(targetTab);
    }

    public override bool HideCondition(ScienceTreeTabButtonBase targetTab = null)
    {
        return m_GoodsSelect.Close();
    }

}
