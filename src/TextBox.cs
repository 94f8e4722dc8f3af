using UnityEngine;
using System;

/// <summary>
/// Draws text into the TextMesh beside it, broken into lines of at most lineLength characters.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class TextBox : MonoBehaviour
{
	/// <summary>
	/// Characters a line holds before it breaks.
	/// </summary>
	public int lineLength = 14;

	/// <summary>
	/// Breaks at any character, as Japanese text does.
	/// </summary>
	public void draw(string iText)
	{
		draw(iText, LINE_CHANGE_TYPE.ONE_CHAR);
	}

	/// <summary>
	/// Line breaks already in the text are kept; NONE adds no others.
	/// </summary>
	public void draw(string iText, LINE_CHANGE_TYPE iType)
	{
		if (iType != LINE_CHANGE_TYPE.NONE) {
			string[] lLines = iText.Split('\n');
			for (int i = 0; i < lLines.Length; i++) {
				lLines[i] = wrap(lLines[i], iType == LINE_CHANGE_TYPE.WORD);
			}
			iText = string.Join("\n", lLines);
		}
		GetComponent<TextMesh>().text = iText;
	}

	/// <summary>
	/// Breaks the line before the character, or the word, that would pass lineLength; a word longer
	/// than a line keeps a line of its own.
	/// </summary>
	private string wrap(string iLine, bool iByWord)
	{
		string[] lUnits = iByWord ? iLine.Split(' ') : Array.ConvertAll(iLine.ToCharArray(), iChar => iChar.ToString());
		string lSeparator = iByWord ? " " : string.Empty;
		string lText = string.Empty;
		int lCount = 0;
		foreach (string lUnit in lUnits) {
			if (lCount > 0 && lCount + lSeparator.Length + lUnit.Length > lineLength) {
				lText += "\n";
				lCount = 0;
			} else if (lCount > 0) {
				lText += lSeparator;
				lCount += lSeparator.Length;
			}
			lText += lUnit;
			lCount += lUnit.Length;
		}
		return lText;
	}
}
