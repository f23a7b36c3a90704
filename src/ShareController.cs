/*
 * Receives share-flow callbacks. Finishing a share reports tracking event event_5, and either
 * reward outcome hides the science-tree hint. The start, upgrade and qualifying callbacks have
 * empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareController : MonoBehaviour
{

    public IOSShare m_IOSShare;
    public AndroidNativeShare m_AndroidShare;
    public HintForScienceTreePoint m_HintForScienceTreePoint;
    //开始使用时调用
    public void Share_Start()
    {
    }
    //设施升级时调用
    public void Share_UpGrade()
    {
    }
    //点击分享结束时调用
    public void Share_Over()
    {
        Tracking.Instance.setEvent("event_5");
    }
    //双倍奖励后调用
    public void Share_DoubleReward()
    {
        // The double and normal reward outcomes hide the hint in exactly the same way.
        this.m_HintForScienceTreePoint.gameObject.SetActive(false);
    }
    //非双倍奖励后调用
    public void Share_WithoutDoubleReward()
    {
        this.m_HintForScienceTreePoint.gameObject.SetActive(false);
    }
    //双倍奖励后调用
    public void Share_DoubleReward_Qualifying()
    {
    }
    //非双倍奖励后调用
    public void Share_WithoutDoubleReward_Qualifying()
    {
    }
}
