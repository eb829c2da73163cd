// Stands in for the GameAnalytics plug-in: design events are kept in a list and logged
// instead of being sent to the analytics service.
using UnityEngine;
using System.Collections.Generic;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static readonly List<string> events = new List<string> ();

			public static void NewEvent (string eventName)
			{
				events.Add (eventName);
				Debug.Log ("GA design event: " + eventName);
			}

			public static void NewEvent (string eventName, float eventValue)
			{
				events.Add (eventName + "=" + eventValue);
				Debug.Log ("GA design event: " + eventName + " = " + eventValue);
			}
		}
	}
}
