/*
 * A single tab of a TabCtrl_OutLine group. ShowContent activates the linked content object and
 * highlights the tab, and HideContent deactivates it and restores the normal look. Sprites come
 * from the tab's own pair when tag_useSelfSprite is set, else from the controller assigned through
 * SetCtrl. ShowCondition and HideCondition default to true and are overridden to veto switching.
 */
using UnityEngine;
using UnityEngine.UI;


public class TabBase_OutLine : MonoBehaviour
{
    public TabType_OutLine type;
    public GameObject objRelationCont;
    public Button btn;
    public Image img;
    public Text tx;

    public bool tag_useSelfSprite;

    public Sprite normalSprite;
    public Sprite highSprite;

    [HideInInspector] public TabCtrl_OutLine m_ctrl;

    public Color txNormalColor = new Color(0.415f, 0.349f, 0.317f, 1);
    public Color txHighColor = new Color(1f, 0.349f, 0.094f, 1);
    public void SetCtrl(TabCtrl_OutLine p_ctrl)
    {
        m_ctrl = p_ctrl;
    }

    public virtual void ShowContent()
    {
        objRelationCont.SetActive(true);
        if (tag_useSelfSprite)
        {
            // Both own sprites are required; the content is already active when this returns.
            if(normalSprite==null || highSprite == null)
            {
                Debug.Log("没有同时放入自身常亮和高亮图");
                return;
            }
            img.sprite = highSprite;
        }
        else
        {
            // Text colour and outlines change only in controller mode; m_ctrl stays null until the
            // controller's Init calls SetCtrl.
            if (m_ctrl != null)
            {
                img.sprite = m_ctrl.highSprite;
                tx.color = txHighColor;
                // The first child needs at least two Outline components.
                transform.GetChild(0).GetComponents<Outline>()[0].enabled = true;
                transform.GetChild(0).GetComponents<Outline>()[1].enabled = true;
            }
        }


    }
    public virtual void HideContent(bool selfSprite = false)
    {
        objRelationCont.SetActive(false);
        if (tag_useSelfSprite)
        {
            if (normalSprite == null || highSprite == null)
            {
                Debug.Log("没有同时放入自身常亮和高亮图");
                return;
            }
            img.sprite = normalSprite;
        }
        else
        {
            if (m_ctrl != null)
            {
                img.sprite = m_ctrl.normalSprite;
            }
        }

        // Reset in both modes unless the sprite check above returned early.
        tx.color = txNormalColor;
        transform.GetChild(0).GetComponents<Outline>()[0].enabled =false;
        transform.GetChild(0).GetComponents<Outline>()[1].enabled =false;

    }

    public virtual bool ShowCondition(TabBase_OutLine targetTab)
    {
        return true;
    }
    public virtual bool HideCondition(TabBase_OutLine targetTab)
    {
        return true;
    }
}
