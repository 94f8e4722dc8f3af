/*
 * A UI window that draws its text into textBox and then opens through UIWindow.open. The shorter
 * overloads use the one position as both the start and end points.
 */
using UnityEngine;
using BR;

public class TextWindow : UIWindow
{
	public TextBox textBox;

	public void open(GameObject iResumeObject, ResponseType iReactionType, Vector3 iPosition, string iText)
	{
		// A time of 0 is passed when no duration is given.
		this.open(iResumeObject, iReactionType, iPosition, iPosition, 0, iText);
	}

	public void open(GameObject iResumeObject, ResponseType iReactionType, Vector3 iPosition, float iTime, string iText)
	{
		this.open(iResumeObject, iReactionType, iPosition, iPosition, iTime, iText);
	}


	public void open(GameObject iResumeObject, ResponseType iReactionType, Vector3 iFrom, Vector3 iTo, float iTime, string iText)
	{
		this.textBox.draw(iText);
		base.open(iResumeObject, iReactionType, iFrom, iTo, iTime);
	}
}
