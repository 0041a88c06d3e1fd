/*
 * Holds an event id, a service id and an optional payload; the two-argument constructor leaves
 * dataObject null.
 */
using UnityEngine;

public class KEvent
{
    public int eventId;
    public object dataObject;
    public int serviceId;

    public KEvent(int eventId,int serviceId)
    {
        this.eventId = eventId;
        this.dataObject = null;
        this.serviceId = serviceId;
    }

    public KEvent(int eventId, object obj, int serviceId)
    {
        this.eventId = eventId;
        this.dataObject = obj;
        this.serviceId = serviceId;
    }
}
