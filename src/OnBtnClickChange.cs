/*
 * Swaps the button's sprite and text colour between the normal and pressed pairs on pointer down
 * and pointer up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OnBtnClickChange : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public Color32 colorNormal;
    public Color32 colorClick;
    
    public Image img;
    public Sprite SpriteNormal;
    public Sprite SpriteClick;

    public Text btn_text;


    void Start()
    {
        // Replaces any Inspector-assigned img and btn_text with this object's Image and the first
        // Text on it or its children; without both, the lines below throw.
        img = transform.GetComponent<Image>();
        btn_text = transform.GetComponentInChildren<Text>();
        img.sprite = SpriteNormal;
        btn_text.color = colorNormal;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        img.sprite = SpriteClick;
        btn_text.color = colorClick;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        img.sprite = SpriteNormal;
        btn_text.color = colorNormal;
    }
}
