/*
 * Shows one digit from 0 to 9 by replacing the child under numberLocator with a prefab loaded from
 * Resources at resoucesPath plus the digit. A tap on the child named "Button" moves the digit up
 * by one. Awake starts it at 0, so a digit object exists from the start.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputNumber : ButtonGroup {
	public Transform numberLocator;

	private int mNumber;

	public string resoucesPath = "FontNumbers/Digital";

	public int getNumber(){
		return mNumber;
	}

	public void setNumber(int iNumber){
		// Wrapping goes only one step: -1 becomes 9 and 10 becomes 0, but 12 also becomes 0.
		if (iNumber < 0) {
			iNumber = 9;
		} else if (iNumber > 9) {
			iNumber = 0;
		}
		mNumber = iNumber;
		updateNumberObject();
	}

	public void addNumber(){
		addNumber(1);
	}

	public void addNumber(int iAddNumber){
		setNumber(mNumber + iAddNumber);
	}

	public override void OnButtonActionHandler(TapBehaviour iTapBehaviour){
		base.OnButtonActionHandler(iTapBehaviour);
		if (iTapBehaviour.name == "Button") {
			addNumber();
		}
	}

	private void updateNumberObject(){
		// Only the first child is removed, so the locator should hold nothing but the previous
		// digit object.
		if (numberLocator.childCount > 0) {
			Transform mTransform = numberLocator.GetChild(0);
			Destroy(mTransform.gameObject);
		}

		string filename = resoucesPath + "/" + mNumber;
		Transform mNumberObject = Resources.Load<Transform>(filename);

		Transform mButton = Instantiate(mNumberObject) as Transform;
		mButton.parent = this.numberLocator;
		mButton.localPosition = Vector3.zero;
	}

	protected override void Awake(){
		base.Awake();

		mNumber = 0;
		updateNumberObject();
	}
}
