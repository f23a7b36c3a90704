/*
 * Shows one pop-up hint with text and an icon. SetContent fills it, ShowHint activates it with a
 * sound, and Close hides it; ShowHint doesn't change the content, so SetContent goes first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂机产业提示(升级提速、单项加成)
/// </summary>
public class OnHookHint : MonoBehaviour
{
    public Image icon;
    public Text txContent;

    /// <summary>
    /// 设置提示内容，图标从挂机图标库中按名字取
    /// </summary>
    public void SetContent(string text, string iconName)
    {
        txContent.text = text;
        icon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHook[iconName];
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    public void ShowHint()
    {
        gameObject.SetActive(true);
        GameSoundController._instance.PlayAchievemtnShowSound();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
