/*
 * Static purchase-reporting entry point; SendPurchase has an empty body.
 */
using UnityEngine;

public class TDAnalytics : MonoBehaviour
{
    public static void SendPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
    }
}
