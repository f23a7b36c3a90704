/// <summary>
/// 南非人
/// </summary>
public class Appointment_Ps_SouthAfrican : Appointment_Person
{
    public Item_Shop gold = new Item_Shop();//赠送的黄金

    /// <summary>
    /// 结婚：此后每年赠送10个黄金
    /// </summary>
    public override void Marry()
    {
        base.Marry();
        // An extra yearly subscription, paired with the removal in Divorce, that runs alongside
        // the base bonuses.
        UIController.ExtraAppointmentEventForEveryYear += GiveGold;
    }

    public override void Divorce()
    {
        base.Divorce();
        UIController.ExtraAppointmentEventForEveryYear -= GiveGold;
    }

    void GiveGold()
    {
        // Looks up the BuyController on the player's buy_UI on every call and buys 10 units of
        // gold.
        GameDataController._instance.m_Player.buy_UI.GetComponent<BuyController>().BuyItemForAppointment(gold, 10, true);
    }
}
