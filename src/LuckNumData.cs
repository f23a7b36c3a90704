/// <summary>
/// Row of an id, a quality label and five integer fields named after colours.
/// </summary>
public class LuckNumData
{
    public int Id;
    public string quality;
    public int white;
    public int green;
    public int blue;
    public int purple;
    public int origin;
}
