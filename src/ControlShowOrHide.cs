/*
 * Hides a given object by setting its scale to (1,0,1) and shows it again with (1,1,1), leaving it
 * active throughout. The instance and static versions do the same thing, and any other original
 * scale is overwritten.
 */
using UnityEngine;

public class ControlShowOrHide : MonoBehaviour
{
    public void HideGameObject(GameObject m_gameObject)
    {
        m_gameObject.transform.localScale = new Vector3(1f,0f,1f);
    }
    public void ShowGameObject(GameObject m_gameObject)
    {
        m_gameObject.transform.localScale = new Vector3(1f,1f,1f);
    }

    public static void S_HideGameObject(GameObject m_gameObject)
    {
        m_gameObject.transform.localScale = new Vector3(1f,0f,1f);
    }
    public static void S_ShowGameObject(GameObject m_gameObject)
    {
        m_gameObject.transform.localScale = new Vector3(1f,1f,1f);
    }
}
