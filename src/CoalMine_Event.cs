/*
 * Risk event definition: event_K weights it in each mine's cumulative roll table and year sets its
 * ban length; the copy constructor gives each mine its own countdown.
 */
using System;

public class CoalMine_Event
{
    public int event_K;
    public string event_name = String.Empty;
    public string event_description = String.Empty;
    public int year;//持续时间

    public CoalMine_Event() { }

    public CoalMine_Event(CoalMine_Event t_CoalMine_Event)
    {
        event_name = t_CoalMine_Event.event_name;
        event_description = t_CoalMine_Event.event_description;
        event_K = t_CoalMine_Event.event_K;
        year = t_CoalMine_Event.year;
    }
}
