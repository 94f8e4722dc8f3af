using UnityEngine;

/// <summary>
/// Sits on the root of each view prefab (Views/View_<StringID>); the viewer that shows the view
/// gives it its View data.
/// </summary>
public class ViewController : MonoBehaviour
{
	public View mView;

	public View getView()
	{
		return mView;
	}

	public int getID()
	{
		return mView.getID();
	}

	public int getLeftViewID()
	{
		return mView.getLeftViewID();
	}

	public int getRightViewID()
	{
		return mView.getRightViewID();
	}

	public int getPrevViewID(bool iIsDefault)
	{
		return mView.getPrevViewID(iIsDefault);
	}

	public bool isFlickPrev()
	{
		return mView.isFlickPrev();
	}
}
