// Stand-in for the analytics service wrapper: logs and keeps the events and screen views sent.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Analytics; <see cref="Events"/> and <see cref="Views"/> keep what was sent, in order.</summary>
public static class AnalyticsWrapper
{
	public static readonly List<(string action, string category, string label, int value)> Events
		= new List<(string action, string category, string label, int value)>();
	public static readonly List<string> Views = new List<string>();

	public static void analyticsTrackEvent(string action, string category, string label, int value)
	{
		Debug.Log("Analytics event: " + action + " / " + category + " / " + label + " / " + value);
		Events.Add((action, category, label, value));
	}

	public static void analyticsTrackView(string view)
	{
		Debug.Log("Analytics view: " + view);
		Views.Add(view);
	}
}
