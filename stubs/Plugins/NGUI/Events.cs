// Stand-in for NGUI: EventDelegate and the click lists of UIButton and UIEventTrigger. Nothing is clicked here;
// a host clicks a button by running its list with EventDelegate.Execute.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback m_Callback;

    public EventDelegate(Callback callback)
    {
        m_Callback = callback;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    // Runs over a copy, so a callback may change the list.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate d in list.ToArray())
            if (d.m_Callback != null)
                d.m_Callback();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}
