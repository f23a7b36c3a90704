/*
 * Enables or disables every listed in-game button in one call through a static instance that Awake
 * assigns, so other code can lock or unlock them all at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 局内按钮的统一开关（开局打开，结束关闭）
/// </summary>
public class ButtonController : MonoBehaviour
{
    public static ButtonController _instance;

    public List<Button> listButton = new List<Button>();//局内按钮

    void Awake()
    {
        _instance = this;
    }

    public void OpenAllButton()
    {
        SetAllButton(true);
    }

    public void CloseAllButton()
    {
        SetAllButton(false);
    }

    private void SetAllButton(bool state)
    {
        foreach (Button btn in listButton)
        {
            btn.interactable = state;
        }
    }
}
