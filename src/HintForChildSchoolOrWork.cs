/*
 * Shows a given message in the child school-or-work popup; closing plays the close sound, hides
 * the popup and calls ShowHintText.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 子女升学或工作的提示
/// </summary>
public class HintForChildSchoolOrWork : MonoBehaviour
{
    public Text txMsg;

    public void SetMsg(string text)
    {
        txMsg.text = text;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
        GameHintController._instance.ShowHintText();
    }
}
