using UnityEngine;
using UnityEngine.UI;

public class BBC_E_Sports : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
