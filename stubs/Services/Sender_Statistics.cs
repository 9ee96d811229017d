// Stand-in for the analytics service: each custom event is recorded to the log.
using UnityEngine;

public class Sender_Statistics
{
    public static readonly Sender_Statistics instance = new Sender_Statistics();

    public void RecordCustomEvent(string eventName, int value)
    {
        Debug.Log("Analytics: " + eventName + " = " + value);
    }
}
