/*
 * Typewriter effect for the introduction text. StartTextShow loads LanguagePackage.introduce_text,
 * and after a one-second delay a coroutine appends it one character every letterPause seconds,
 * playing a sound for each. Two seconds after the last letter, IsEnd starts returning true, so
 * callers can poll for completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextController : MonoBehaviour
{
    public Text text_Obj;
    private bool isEnd;

    private string m_text;
    public float letterPause = 0.05f;
    // Start is called before the first frame update
    void Start()
    {
        text_Obj.text = string.Empty;
        
    }

    public void StartTextShow()
    {
        m_text = LanguagePackage.introduce_text;
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()

    {
        yield return new WaitForSeconds(1f);
        foreach (char letter in m_text.ToCharArray())
        {
            // Appends rather than replaces; Start clears the field only once, so a second
            // StartTextShow adds the text again.
            text_Obj.text += letter;
            GameSoundController._instance.PlayTextShowSound();

            yield return new WaitForSeconds(letterPause);
        }
        yield return new WaitForSeconds(2f);

        isEnd = true;
    }


    public bool IsEnd()
    {
        return isEnd;
    }
}
