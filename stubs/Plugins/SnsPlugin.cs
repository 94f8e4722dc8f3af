// Stand-in for the SNS share plug-in: logs the tweet and keeps its text.
using UnityEngine;

/// <summary>Opens the Twitter share screen; <see cref="LastText"/> is the text last passed.</summary>
public static class SnsPlugin
{
	public static string LastText;

	public static void openTwitter(string text)
	{
		Debug.Log("SnsPlugin.openTwitter: " + text);
		LastText = text;
	}
}
