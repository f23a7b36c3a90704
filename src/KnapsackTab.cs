/*
 * A tab that, when selected through a tab controller, highlights its sprite, text and outlines and
 * switches the inventory page the way KnapsackItemBtn does. HideContent reverses the highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnapsackTab : ScienceTreeTabButtonBase
{
    public KnapsackController m_KnapsackController;
    public ButtonListSetUIController m_ButtonListSetUIController;
    public CheckDetailRedPointShow m_CheckDetailRedPointShow;

    public GameObject objContent;
    public GameObject objRedPoint;

    public override void ShowContent(bool selfSprite = false)
    {
        objRelationCont.SetActive(true);

        // With selfSprite only the sprite changes; the page switch runs only when a tab controller
        // is set.
        if (selfSprite)
        {
            img.sprite = highSprite;
        }
        else if (m_TabBtnAndContentController != null)
        {
            img.sprite = m_TabBtnAndContentController.highSprite;

            tx.color = new Color(1, 1, 1, 1);
            // Expects the first child to have at least two Outline components.
            transform.GetChild(0).GetComponents<Outline>()[0].enabled = true;
            transform.GetChild(0).GetComponents<Outline>()[1].enabled = true;

            GameSoundController._instance.PlayOnClickButtonSound();

            // Unlike KnapsackItemBtn it does not call SetCurTab, so curBtn keeps its earlier
            // value.
            m_KnapsackController.HideCurTabRedPoint();
            m_KnapsackController.KnapsackItemHide();


            //同时是在出口之前
            objContent.SetActive(true);
            m_ButtonListSetUIController.SetHighLightExceptMe(gameObject);

            HideRedPoint();

            //检测是否有信息检查的小红点是否要激活
            m_CheckDetailRedPointShow.CheckRedPointActive();
        }
    }

    public override void HideContent(bool selfSprite = false)
    {
        objRelationCont.SetActive(false);

        if (selfSprite)
        {
            img.sprite = normalSprite;
        }
        else if (m_TabBtnAndContentController != null)
        {
            img.sprite = m_TabBtnAndContentController.normalSprite;
        }

        //补充生命周期结束环节的组件重置
        tx.color = new Color(0.267f, 0.224f, 0.224f, 1);
        transform.GetChild(0).GetComponents<Outline>()[0].enabled = false;
        transform.GetChild(0).GetComponents<Outline>()[1].enabled = false;
    }

    public void HideRedPoint()
    {
        objRedPoint.SetActive(false);
    }
}
