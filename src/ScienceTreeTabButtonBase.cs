/*
 * Base behaviour for a science-tree tab button. Showing activates its linked content and applies a
 * highlighted look; hiding deactivates the content and restores the normal look. Two virtual
 * conditions let ScienceTreeTabBtnController ask whether a switch is allowed. Tab_ScienceTree
 * overrides the hide check, so leaving it for the influence or heirloom tabs depends on
 * ScienceTreeController.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScienceTreeTabButtonBase : MonoBehaviour {
	/// <summary>
    /// 关联的页签
    /// </summary>
    public GameObject objRelationCont;
    /// <summary>
    /// 标签img
    /// </summary>
    public Image img;
    /// <summary>
    /// 标签text
    /// </summary>
    public Text tx;
    /// <summary>
    /// 自身的正常状态
    /// </summary>
    public Sprite normalSprite;
    /// <summary>
    /// 自身的高亮状态
    /// </summary>
    public Sprite highSprite;
    /// <summary>
    /// 属性端口控制器
    /// </summary>
    public ScienceTreeTabBtnController m_TabBtnAndContentController;
    /// <summary>
    /// 展示自身的状态
    /// </summary>
    public virtual void ShowContent(bool selfSprite=false)
    {
        objRelationCont.SetActive(true);
        // With selfSprite true, only the button's own high sprite is applied and the text color
        // and outlines stay as they were. With false and no controller assigned, only the content
        // is activated.
        if (selfSprite)
        {
            img.sprite = highSprite;
        }
        else
        {
            if (m_TabBtnAndContentController != null)
            {
                 img.sprite = m_TabBtnAndContentController.highSprite;
                 tx.color = new Color(255 / 255f, 89 / 255f, 24 / 255f, 1);
                 // Assumes the first child carries at least two Outline components; both are
                 // enabled here and disabled together in HideContent.
                 this.transform.GetChild(0).GetComponents<Outline>()[0].enabled = true;
                 this.transform.GetChild(0).GetComponents<Outline>()[1].enabled = true;
            }
               
        }
        
    }
    /// <summary>
    /// 隐藏自身状态
    /// </summary>
    public virtual void HideContent(bool selfSprite=false)
    {
        objRelationCont.SetActive(false);

        if (selfSprite)
        {
            img.sprite = normalSprite;
        }
        else
        {
            if (m_TabBtnAndContentController != null)
            {
                img.sprite = m_TabBtnAndContentController.normalSprite;
            }

        }
        // Unlike in ShowContent, the gray text color and disabled outlines are applied on every
        // path, whatever selfSprite is.
        tx.color = new Color(106 / 255f, 89 / 255f, 81 / 255f, 1);
        this.transform.GetChild(0).GetComponents<Outline>()[0].enabled = false;
        this.transform.GetChild(0).GetComponents<Outline>()[1].enabled = false;
    }
    /// <summary>
    /// 该tab面板可以显示的条件
    /// </summary>
    public virtual bool ShowCondition(ScienceTreeTabButtonBase targetTab)
    {
        // Base tabs never block a switch; subclasses override these checks to veto one.
        return true;
    }
    /// <summary>
    /// 该tab面板可以隐藏的条件
    /// </summary>
    public virtual bool HideCondition(ScienceTreeTabButtonBase targetTab)
    {
        return true;
    }
}
public class Tab_ScienceTree : ScienceTreeTabButtonBase
{
    /// <summary>
    /// 科技树界面管理器
    /// </summary>
    public ScienceTreeController m_ScienceTreeController;
    /// <summary>
    /// 影响力界面
    /// </summary>
    public ScienceTreeTabButtonBase InfluenceTab;
    /// <summary>
    /// 影响力记录
    /// </summary>
    public ScienceTreeTabButtonBase InfluenceMarkTab;
    /// <summary>
    /// 传家宝
    /// </summary>
    public ScienceTreeTabButtonBase HeirloomTab;
    public override bool ShowCondition(ScienceTreeTabButtonBase targetTab = null)
    {
        return true;
    }
    public override bool HideCondition(ScienceTreeTabButtonBase targetTab = null)
    {
       
        // Leaving this tab for either influence tab or for the heirloom tab is allowed only if the
        // matching ScienceTreeController call returns true; any other target is allowed.
        if (targetTab == InfluenceTab|| targetTab == InfluenceMarkTab)
        {
            return m_ScienceTreeController.ShowFamilyInfluence();
        }
        else if (targetTab == HeirloomTab)
        {
            return m_ScienceTreeController.ShowHeirloom();
        }
        return true;
    }
}
