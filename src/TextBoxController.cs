/*
 * Lets sendMessege be drawn into textBox from the field's inspector context menu. JP uses draw's
 * default line breaking, while EN breaks on words.
 */
using UnityEngine;

public class TextBoxController : MonoBehaviour {
	public TextBox textBox;

	public void sendText_JP() {
		textBox.draw(sendMessege);
	}

	public void sendText_EN() {
		textBox.draw(sendMessege, LINE_CHANGE_TYPE.WORD);
	}

	#region INSPECTOR
	[ContextMenuItem("SEND TEXT JP", "sendText_JP")]
	[ContextMenuItem("SEND TEXT EN", "sendText_EN")]
	public string sendMessege = "mogemoge";
	#endregion
}
