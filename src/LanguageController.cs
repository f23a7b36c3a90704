/*
 * Looks up localized text by key; a missing key is printed to the log and returned as the text
 * itself.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour
{

    public static string GetText(string key)
    {
        if (LanguagePackage.language.ContainsKey(key))
        {
            return LanguagePackage.language[key];
        }
        else
        {
            print(key);
            return key;
        }
    }
}
