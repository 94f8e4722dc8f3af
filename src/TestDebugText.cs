/*
 * A persistent debug text whose SetText breaks the line after indexes 20, 40 and so on, so the
 * first line holds 21 characters.
 */
using UnityEngine;

public class TestDebugText : SingletonMonoBehaviour<TestDebugText> {

	public TextMesh textMesh;

	void Awake(){
		DontDestroyOnLoad (gameObject);
	}

	public void SetText(string text){
		string str = string.Empty;
		for (int i = 0; i < text.Length; i++) {
			str += text [i];
			if (i > 0 && i % 20 == 0) {
				str += "\r\n";
			}
		}

		textMesh.text = str;
	}
}
