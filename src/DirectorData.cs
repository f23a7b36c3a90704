/*
 * Director record that adds an integer per FilmingType to the base filmer fields; the full
 * constructor keeps the passed dictionary by reference and marks the director unused.
 */
using System.Collections.Generic;

public class DirectorData : FilmerData
{
    public Dictionary<FilmingType, int> DirectorData_Dic = new Dictionary<FilmingType, int>();

    public DirectorData() { }

    public DirectorData(int id, string name, string quality, FilmerType type, Dictionary<FilmingType, int> DirectorData_Dic)
    {
        this.id = id;
        this.name = name;
        this.quality = quality;
        this.filmerType = type;
        this.DirectorData_Dic = DirectorData_Dic;
        this.ifUsed = false;
    }
}
