/*
 * Holds a player reference found by the Player tag in Init, and a spending total that
 * GetTotalValues reads and ClearTotalValues resets to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Payment_Family : MonoBehaviour,IPayment
{
    private Player m_Player;
    public long TotalValues;
    public void ClearTotalValues()
    {
        TotalValues = 0;
    }

    public long GetTotalValues()
    {
        return TotalValues;
    }

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void Pay()
    {
    }

    public void Pay(string str, int m)
    {
    }

    public void SetButton(GameObject obj)
    {
        
    }
}
