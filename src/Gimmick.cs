using UnityEngine;

/// <summary>
/// One gimmick's data (an entry of Gimmicks.List): its IDs and whether it is finished.
/// </summary>
[System.Serializable]
public class Gimmick : IIdentifiable<int>
{
	// ID -- ギミック固有のID
	public int ID;

	// Name -- ギミック名
	public string Name;

	// IsFinish -- 終了フラグ
	[SerializeField]
	private bool mIsFinish;

	public int getID()
	{
		return ID;
	}

	public bool isFinish()
	{
		return mIsFinish;
	}

	/// <summary>
	/// Sets the finish flag. A change is reported to the controllers registered with the scene's
	/// GimmickManager (onOtherGimmickUpdate); with no manager in the scene there is nobody to tell,
	/// and none is made for it.
	/// </summary>
	public void setFinish(bool iIsFinish)
	{
		if (mIsFinish == iIsFinish) {
			return;
		}
		mIsFinish = iIsFinish;
		if (Object.FindObjectOfType<GimmickManager>()) {
			GimmickManager.GetInstance().updateActiveGimmickControllers(this);
		}
	}
}
