// Stands in for the GameAnalytics plug-in: design events are logged instead of being sent to
// the analytics service.
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent (string eventName)
			{
				Debug.Log ("GA design event: " + eventName);
			}
		}
	}
}
