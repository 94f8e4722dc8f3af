// Stand-in for the local notification plug-in: logs and keeps the scheduled notifications by badge number.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Local notifications. <see cref="Scheduled"/> holds the pending ones' delays in seconds by badge number;
/// <see cref="Cancelled"/> lists the badge numbers cancelled, in order.
/// </summary>
public static class AlertView
{
	public static readonly Dictionary<int, int> Scheduled = new Dictionary<int, int>();
	public static readonly List<int> Cancelled = new List<int>();

	public static void AndroidAlerm(int seconds, string title, string message, string appName, int badge)
	{
		Debug.Log("AlertView.AndroidAlerm in " + seconds + " s, badge " + badge + ": " + title);
		Scheduled[badge] = seconds;
	}

	public static void AndroidAlermCancel(int badge)
	{
		Debug.Log("AlertView.AndroidAlermCancel badge " + badge);
		Scheduled.Remove(badge);
		Cancelled.Add(badge);
	}
}
