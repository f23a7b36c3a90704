/*
 * Makes the attached Image ignore clicks on pixels with alpha below 0.1, so the hit area follows
 * the sprite's shape.
 */
using UnityEngine;
using UnityEngine.UI;

public class FitButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Image _image = GetComponent<Image>();

        _image.alphaHitTestMinimumThreshold = 0.1f;
    }
}
