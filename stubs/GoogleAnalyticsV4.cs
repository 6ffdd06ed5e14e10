// Stand-in for the analytics plug-in (GoogleAnalyticsV4, EventHitBuilder): an analytics service is not
// rebuilt here; LogEvent prints the event instead of sending it.
using System;
using UnityEngine;

public class EventHitBuilder
{
    public string Category { get; private set; }
    public string Action { get; private set; }
    public string Label { get; private set; }
    public long Value { get; private set; }

    public EventHitBuilder SetEventCategory(string category) { Category = category; return this; }

    public EventHitBuilder SetEventAction(string action) { Action = action; return this; }

    public EventHitBuilder SetEventLabel(string label) { Label = label; return this; }

    public EventHitBuilder SetEventValue(long value) { Value = value; return this; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogEvent(EventHitBuilder builder)
    {
        Console.WriteLine("Analytics " + builder.Category + " | " + builder.Action + " | " + builder.Label + " | " + builder.Value);
    }
}
