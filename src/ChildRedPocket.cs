/*
 * Pays a working child's share of their job earning to the player and shows the name and amount;
 * Close hides the panel and asks the hint controller to show its text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 工作的子女给家里发红包：年收入的一定比例
/// </summary>
public class ChildRedPocket : MonoBehaviour
{
    public Text txName;
    public Text txMoney;
    public ChildController m_ChildController;

    public void SetMsg(Child child, Player player)
    {
        // Multiplication comes before the integer division, so earning 12345 at 10 percent gives
        // 1234, with the remainder dropped.
        long money = child.job.earning * m_ChildController.redPocketPercent / 100;
        player.money += money;
        txName.text = child.name;
        txMoney.text = money.ToString("N0");
    }

    public void Close()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
        GameHintController._instance.ShowHintText();
    }
}
