// Stand-in for the real-money payment service (the merchant platform's order-and-pay step)
// that the game's Pay hands a goods code to. It keeps each order it is given and answers
// unpaid; only a test may set WillPay so that the order counts as paid.
using System;
using System.Collections.Generic;

public static class PaymentStandIn
{
    public static bool WillPay;
    public static readonly List<int> Orders = new List<int>();

    public static bool Buy(int goodsCode)
    {
        Orders.Add(goodsCode);
        Console.WriteLine("[Payment] order " + goodsCode + (WillPay ? ": paid" : ": unpaid"));
        return WillPay;
    }
}
