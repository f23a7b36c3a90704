/*
 * On each enable, loads the hook explanation text and shows it with every full-width comma
 * replaced by an ASCII comma.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteOnHookExplain : MonoBehaviour
{
    public Text txContent;
    string strContent = string.Empty;

    private void OnEnable()
    {
        strContent = LanguagePackage.OnHookExplain;
        this.WriteContent();
    }

    private void WriteContent()
    {
        txContent.text = this.strContent.Replace('，', ',');
    }
}
