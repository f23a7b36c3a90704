/// <summary>
/// 兔女郎
/// </summary>
public class Appointment_Ps_BunnyGirl : Appointment_Person
{
    public Item_Shop BunnyGirlBTC_Item = new Item_Shop();//赠送的比特币
    private BuyController m_BuyController;

    public void SeTBuyController(BuyController buyController)
    {
        m_BuyController = buyController;
    }
}
