using UnityEngine;

/// <summary>
/// An item's icon in a slot or a window: remembers the item it shows.
/// </summary>
public class UI_ItemIcon : MonoBehaviour
{
	private Item mItem;

	public void SetItem(Item iItem)
	{
		mItem = iItem;
	}

	public Item GetItem()
	{
		return mItem;
	}

	/// <summary>
	/// The item as T, or null when it is not a T.
	/// </summary>
	public T GetData<T>() where T : class
	{
		return mItem as T;
	}
}
