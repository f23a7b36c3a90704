/*
 * Sets the top identity label to the localized text for the given identity; any other value leaves
 * the previous text in place.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 顶部身份显示（白手起家/普通/富二代）
/// </summary>
public class IdentityController : MonoBehaviour
{
    public Text txIdentity;

    public void Init(Identity t_Identity)
    {
        switch (t_Identity)
        {
            case Identity.Difficult:
                txIdentity.text = LanguageController.GetText("tx_code_identity_Difficult");
                break;
            case Identity.Normal:
                txIdentity.text = LanguageController.GetText("tx_code_identity_Normal");
                break;
            // The member is lowercase simple but maps to the Simple text key.
            case Identity.simple:
                txIdentity.text = LanguageController.GetText("tx_code_identity_Simple");
                break;
        }
    }
}
