// Stand-in for the analytics service's plug-in (not its code): it prints what was logged.
using UnityEngine;

public static class AGameUtils {
	public static void initAnalytics() { Debug.Log("Analytics: started"); }
	public static void LogAnalyticEvent(string name) { Debug.Log("Analytics: " + name); }
}
