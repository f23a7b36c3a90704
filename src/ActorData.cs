/*
 * Actor record that adds an integer per FilmingType to the base filmer fields; the full
 * constructor keeps the passed dictionary by reference and marks the actor unused.
 */
using System.Collections.Generic;

public class ActorData : FilmerData
{
    public Dictionary<FilmingType, int> ActorData_Dic = new Dictionary<FilmingType, int>();

    public ActorData() { }

    public ActorData(int id, string name, string quality, FilmerType type, Dictionary<FilmingType, int> ActorData_Dic)
    {
        this.id = id;
        this.name = name;
        this.quality = quality;
        this.filmerType = type;
        this.ActorData_Dic = ActorData_Dic;
        this.ifUsed = false;
    }
}
