/// <summary>
/// One view's data (an entry of Views.List): its IDs, its neighbours, the view a downward flick
/// goes back to, and whether going back is allowed.
/// </summary>
[System.Serializable]
public class View : IIdentifiable<int>
{
	// ID -- ビュー固有のID
	public int ID;

	// StringID -- ビュー固有の文字列ID (プレハブ Views/View_<StringID>)
	public string StringID;

	// LeftViewID / RightViewID -- 左右のフリックで移るビュー (0: なし)
	public int LeftViewID;
	public int RightViewID;

	// PrevViewID -- 戻り先が記録されていない時の戻り先 (0: なし)
	public int PrevViewID;

	// FlickPrev -- 下フリックで戻れるか
	public bool FlickPrev;

	// The view this one was last entered from; saved by Views.
	private int mPrevViewID;

	public int getID()
	{
		return ID;
	}

	public string getStringID()
	{
		return StringID;
	}

	public int getLeftViewID()
	{
		return LeftViewID;
	}

	public int getRightViewID()
	{
		return RightViewID;
	}

	/// <summary>
	/// The view this one was entered from (0 when none is recorded).
	/// </summary>
	public int getPrevViewID()
	{
		return mPrevViewID;
	}

	/// <summary>
	/// The view to go back to: the recorded one, or, with iIsDefault and nothing recorded, the
	/// PrevViewID set in the data.
	/// </summary>
	public int getPrevViewID(bool iIsDefault)
	{
		return (iIsDefault && mPrevViewID == 0) ? PrevViewID : mPrevViewID;
	}

	public void setPrevViewID(int iPrevViewID)
	{
		mPrevViewID = iPrevViewID;
	}

	public bool isFlickPrev()
	{
		return FlickPrev;
	}
}
