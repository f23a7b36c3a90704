/*
 * A tab button whose ShowContent and HideContent apply only when the virtual ShowCondition or
 * HideCondition allows, and report through the return value whether they did;
 * TabBtnAndContentController relies on that result to keep or roll back its current tab.
 */
using UnityEngine;
using UnityEngine.UI;


public class TabButtonBase : MonoBehaviour
{
    public GameObject objRelationCont;
    public Button btn;
    public Image img;

    public Sprite normalSprite;
    public Sprite highSprite;

    public TabBtnAndContentController m_TabBtnAndContentController;

    public bool ShowContent( bool selfSprite = false)
    {
        if (ShowCondition())
        {
            objRelationCont.SetActive(true);
            // selfSprite picks the tab's own highlight; otherwise the controller's sprite is used
            // when one is assigned.
            if (selfSprite)
            {
                img.sprite = highSprite;
            }
            else
            {
                if(m_TabBtnAndContentController != null)
                    img.sprite = m_TabBtnAndContentController.highSprite;
            }
            // True even when no controller is assigned and the sprite is left unchanged.
            return true;
        }

        return false;

    }
    public bool HideContent(bool selfSprite = false)
    {
        if (HideCondition())
        {
            objRelationCont.SetActive(false);
            if (selfSprite)
            {
                img.sprite = normalSprite;
            }
            else
            {
                if (m_TabBtnAndContentController != null)
                    img.sprite = m_TabBtnAndContentController.normalSprite;
            }
            return true;
        }

        return false;

    }
    public virtual bool ShowCondition()
    {
        return true;
    }
    public virtual bool HideCondition()
    {
        return true;
    }
}
