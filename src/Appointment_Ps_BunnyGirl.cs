/// <summary>
/// 兔女郎
/// </summary>
public class Appointment_Ps_BunnyGirl : Appointment_Person
{
    public Item_Shop BunnyGirlBTC_Item = new Item_Shop();//赠送的比特币
    /// <summary>
    /// This must be set through SeTBuyController before the first yearly event after marriage,
    /// because GiveBTC uses it.
    /// </summary>
    private BuyController m_BuyController;

    public void SeTBuyController(BuyController buyController)
    {
        m_BuyController = buyController;
    }

    /// <summary>
    /// 结婚：此后每年赠送1个比特币
    /// </summary>
    public override void Marry()
    {
        base.Marry();
        // This is added on top of the base yearly subscription and removed again in Divorce.
        UIController.ExtraAppointmentEventForEveryYear += GiveBTC;
    }

    public override void Divorce()
    {
        base.Divorce();
        UIController.ExtraAppointmentEventForEveryYear -= GiveBTC;
    }

    void GiveBTC()
    {
        // Buys one unit of BunnyGirlBTC_Item for the player each year.
        m_BuyController.BuyItemForAppointment(BunnyGirlBTC_Item, 1, true);
    }
}
