// Stand-in for the Google Analytics wrapper: writes a line per logged event.
using UnityEngine;

public class GoogleAnalyticsHelper : Singleton<GoogleAnalyticsHelper>
{
    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
    }
}
