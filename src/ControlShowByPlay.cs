using UnityEngine;

public class ControlShowByPlay : MonoBehaviour
{
    public bool ios_Show;
    public bool android_Show = true;
    // Start is called before the first frame update
    void Start()
    {
#if UNITY_IOS
        gameObject.SetActive(ios_Show);
#else
        gameObject.SetActive(android_Show);
#endif
    }
}
