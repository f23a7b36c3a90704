/*
 * Each time the object is enabled, copies LanguagePackage.strExplain into txContent and turns
 * full-width commas into ASCII commas.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteExplainContent : MonoBehaviour
{
    public Text txContent;

    string strContent = string.Empty;

    private void OnEnable()
    {
        strContent = LanguagePackage.strExplain;
        WriteContent();
    }

    //写规则内容
    private void WriteContent()
    {
        txContent.text = strContent.Replace('，', ',');


    }
}
