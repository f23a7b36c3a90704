/// <summary>
/// Holds a numeric amount together with its formatted text and scale label; all three are set in
/// the constructor and are read-only from outside.
/// </summary>
public class MoneyDetail
{
    public MoneyDetail(double number, string formattednumber, string scale)
    {
        Number = number;
        FormattedNumber = formattednumber;
        Scale = scale;
    }

    public double Number { get; private set; }
    public string FormattedNumber { get; private set; }
    public string Scale { get; private set; }
}
