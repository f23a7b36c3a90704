/// <summary>
/// Filmer kind enum plus the shared filmer record of id, name, quality and type, whose
/// parameterized constructor starts ifUsed as false.
/// </summary>
public enum FilmerType
{
    Director,
    Actor,
    Null
}
public class FilmerData
{
    public int id;
    public string name;
    public string quality;
    public FilmerType filmerType;
    public bool ifUsed;

    public FilmerData() { }

    public FilmerData(int id, string name, string quality, FilmerType type)
    {
        this.id = id;
        this.name = name;
        this.quality = quality;
        this.filmerType = type;
        this.ifUsed = false;
    }
}
