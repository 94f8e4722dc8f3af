// Stand-in for the analytics service wrapper: logs the events and screen views sent and keeps the events' actions.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Analytics; <see cref="Events"/> keeps the actions of the events sent, in order.</summary>
public static class AnalyticsWrapper
{
	public static readonly List<string> Events = new List<string>();

	public static void analyticsTrackEvent(string action, string category, string label, int value)
	{
		Debug.Log("Analytics event: " + action + " / " + category + " / " + label + " / " + value);
		Events.Add(action);
	}

	public static void analyticsTrackView(string view)
	{
		Debug.Log("Analytics view: " + view);
	}
}
