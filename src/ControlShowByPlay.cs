using UnityEngine;

public class ControlShowByPlay : MonoBehaviour
{
    public bool ios_Show;
    public bool android_Show = true;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(android_Show);
    }
}
