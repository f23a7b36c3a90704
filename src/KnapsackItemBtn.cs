/*
 * Switches the visible inventory page when clicked: it clears the previous tab's red point, makes
 * itself current, hides all pages, then shows its own content and highlight.
 */
using UnityEngine;

public class KnapsackItemBtn : MonoBehaviour
{

    public KnapsackController m_KnapsackController;
    public ButtonListSetUIController m_ButtonListSetUIController;

    public CheckDetailRedPointShow m_CheckDetailRedPointShow;

    public GameObject objContent;
    public GameObject objRedPoint;

    private void OnEnable()
    {

    }

    public void ItemButtonEvent()
    {
        GameSoundController._instance.PlayOnClickButtonSound();

        // Runs before SetCurTab so that the red point it hides belongs to the previous tab.
        m_KnapsackController.HideCurTabRedPoint();
        m_KnapsackController.SetCurTab(this);
        // Hiding every page first and then enabling objContent leaves only this page visible.
        m_KnapsackController.KnapsackItemHide();


        //同时是在出口之前
        objContent.SetActive(true);
        m_ButtonListSetUIController.SetHighLightExceptMe(gameObject);

        HideRedPoint();

        //检测是否有信息检查的小红点是否要激活
        m_CheckDetailRedPointShow.CheckRedPointActive();
    }

    public void HideRedPoint()
    {
        objRedPoint.SetActive(false);
    }
}
