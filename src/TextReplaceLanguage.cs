/*
 * On Start, sets this object's Text to the LanguagePackage.language entry keyed by the GameObject
 * name, and prints the name when no entry exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextReplaceLanguage : MonoBehaviour
{
    private Text m_text;
	void Start ()
    {
        m_text = this.gameObject.GetComponent<Text>();

        if (m_text)
        {
            if (LanguagePackage.language.ContainsKey(this.name))
            {
                m_text.text = LanguagePackage.language[this.name];
            }
            else
                print(this.name);
        }

    }
}
