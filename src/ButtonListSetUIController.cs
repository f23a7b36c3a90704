/*
 * Marks the selected tab in a group by giving its Image the highlight sprite and resetting every
 * other button to the normal sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一组页签按钮的高亮：当前按钮高亮，其余恢复普通
/// </summary>
public class ButtonListSetUIController : MonoBehaviour
{
    public List<GameObject> listBtn = new List<GameObject>();
    public Sprite highSprite;
    public Sprite normalSprite;

    public void SetHighLightExceptMe(GameObject obj)
    {
        for (int i = 0; i < listBtn.Count; i++)
        {
            // Matching is by reference, so passing an object that is not in the list leaves every
            // button normal.
            if (listBtn[i] == obj)
            {
                listBtn[i].GetComponent<Image>().sprite = highSprite;
            }
            else
            {
                listBtn[i].GetComponent<Image>().sprite = normalSprite;
            }
        }
    }

    //只高亮第一个按钮
    public void LeaveTheFirst()
    {
        // An empty list changes nothing; otherwise index 0 always ends up highlighted.
        if (listBtn.Count > 0)
        {
            for (int i = 0; i < listBtn.Count; i++)
        {
            listBtn[i].GetComponent<Image>().sprite = i == 0 ? highSprite : normalSprite;
        }
        }
    }
}
