// Stand-in for the analytics service: it logs each event.
using UnityEngine;

public class AnalyticsManager : CustomUnitySingletonPersistent<AnalyticsManager>
{
    public void SendEventHit(string category, string action, string label)
    {
        Debug.Log("Event " + category + " " + action + " " + label);
    }
}
