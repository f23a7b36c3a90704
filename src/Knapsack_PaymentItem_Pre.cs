/*
 * One inventory row for a group of identical items, showing the first copy's icon and name and 'x'
 * followed by the copy count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Knapsack_PaymentItem_Pre : MonoBehaviour
{
    public Image icon;
    public Text txName;
    public Text txNum;
    public Button btn;

    public List<IKnapsack_Payment> listItem = new List<IKnapsack_Payment>();//list内元素代表相同的物品

    public void UpdateUI()
    {
        // Requires at least one copy and an icon key that exists in the dictionary.
        icon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Payment[listItem[0].iconName];
        txName.text = listItem[0].name;
        txNum.text = "x" + listItem.Count.ToString();
    }

}
