/*
 * On Start, reads the Android and iOS explanation texts from LanguagePackage and shows the iOS one
 * only when GameDataController.platform is iOS, otherwise the Android one.
 */
using UnityEngine;
using UnityEngine.UI;

public class BBC_Explain : MonoBehaviour
{
    public Text txContent;

    private string strContent_Android = string.Empty;
    private string strContent_IOS = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        strContent_Android = LanguagePackage.BBC_strContent_Android;
        strContent_IOS = LanguagePackage.BBC_strContent_IOS;
        WriteContent();
    }

    private void WriteContent()
    {
        txContent.text = GameDataController.platform == PlatForm.iOS ? strContent_IOS : strContent_Android;
    }
}
