/// <summary>
/// 南非人
/// </summary>
public class Appointment_Ps_SouthAfrican : Appointment_Person
{
    public Item_Shop gold = new Item_Shop();//赠送的黄金
}
