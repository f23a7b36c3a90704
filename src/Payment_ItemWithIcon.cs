/*
 * Shows one shop entry's icon and name; a click calls the owning IPayment's Pay with the item name
 * and index, then plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Payment_ItemWithIcon : MonoBehaviour {
    public IPayment m_iPayment;
    [HideInInspector]
    public int num;
    public Image icon;
    [HideInInspector]
    public string iconName = string.Empty;
    public Text txName;
    [HideInInspector]
    public string itemName = string.Empty;
    public Button btn;
    public void Init(int pNum,IPayment pIPayment)
    {
        num = pNum;
        m_iPayment = pIPayment;
        // iconName and itemName must be set before Init, since the sprite lookup and the label
        // read them here.
        icon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Payment[iconName];
        txName.text = itemName;
        btn.onClick.AddListener(delegate () { m_iPayment.Pay(itemName, pNum); });
        btn.onClick.AddListener(GameSoundController._instance.PlayOnClickButtonSound);
    }
}
