/*
 * Same highlight scheme as Tab_LocalTop, but the controller-mode highlight asks TopController for
 * the world data.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab_WorldTop : ScienceTreeTabButtonBase
{

    public TopController m_TopController;
    public override void ShowContent(bool selfSprite = false)
    {
        // With selfSprite only the sprite changes; colour, outlines and the world data load need a
        // controller assigned.
        if (selfSprite)
        {
            img.sprite = highSprite;
        }
        else
        {
            if (m_TabBtnAndContentController != null)
            {
                img.sprite = m_TabBtnAndContentController.highSprite;
                tx.color = new Color(1, 1, 1);
                // Index [1] needs the first child to carry two Outline components.
                transform.GetChild(0).GetComponents<Outline>()[0].enabled = true;
                transform.GetChild(0).GetComponents<Outline>()[1].enabled = true;
                m_TopController.ShowWorldData();
            }
        }
    }
    public override void HideContent(bool selfSprite = false)
    {
        if (selfSprite)
        {
            img.sprite = normalSprite;
        }
        else
        {
            if (m_TabBtnAndContentController != null)
                img.sprite = m_TabBtnAndContentController.normalSprite;
        }
        // Reset to the dim colour in both modes, including after a self-sprite highlight.
        tx.color = new Color(0.267f, 0.224f, 0.224f, 1);
        transform.GetChild(0).GetComponents<Outline>()[0].enabled =false;
        transform.GetChild(0).GetComponents<Outline>()[1].enabled =false;
    }
}
