/*
 * A viewer that shows its blind object whenever it changes view and hides it on close; a downward
 * flick closes it.
 */
using UnityEngine;
using BR;

public class SubViewer : Viewer
{
	public GameObject blind;

	public override void flick_down()
	{
		this.close();
	}

	public override void changeView(int iViewID, TransitionType iTransitionType)
	{
		// Both ID overloads resolve the view and route through the View overload, so the blind is
		// shown either way.
		this.changeView(mViews.GetView(iViewID),iTransitionType);
	}
	
	public override void changeView(string iStringID, TransitionType iTransitionType)
	{
		this.changeView(mViews.GetView(iStringID),iTransitionType);
	}
	
	public override void changeView(View iChangeView, TransitionType iTransitionType)
	{
		base.changeView(iChangeView, iTransitionType);
		this.blind.SetActive(true);
	}

	public override void close()
	{
		base.close();
		this.blind.SetActive(false);
	}

	protected override void Awake()
	{
		base.Awake();
	}

	private void onTappedHandler(BR_Button iButton)
	{
		if (iButton.name == "close")
		{
			this.close();
		}
	}
}
