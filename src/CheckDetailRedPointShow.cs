/*
 * Shows the summary red point when at least one child red point is itself active, checked with
 * activeSelf so that a hidden parent does not matter. The reset turns every point off.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 总按钮上的小红点：任一子页签的小红点亮着时显示
/// </summary>
public class CheckDetailRedPointShow : MonoBehaviour
{
    public GameObject objRedPoint;
    public List<GameObject> listDetailRedPoint = new List<GameObject>();

    public void CheckRedPointActive()
    {
        bool isShow = false;
        for (int i = 0; i < listDetailRedPoint.Count; i++)
        {
            if (listDetailRedPoint[i].activeSelf)
            {
                isShow = true;
                // Stops at the first active point it finds.
                break;
            }
        }
        objRedPoint.SetActive(isShow);
    }

    //游戏结束时关闭所有小红点
    public void ResetRedPoint()
    {
        for (int i = 0; i < listDetailRedPoint.Count; i++)
        {
            listDetailRedPoint[i].SetActive(false);
        }
        objRedPoint.SetActive(false);
    }
}
