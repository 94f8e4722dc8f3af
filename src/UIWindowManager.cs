using UnityEngine;

/// <summary>
/// Owns the game's one item-and-text window, made on first use, and opens and closes it for its
/// callers. An open replaces the window shown; when that window needs time to close (an item
/// flying back to its slot) the new open is refused.
/// </summary>
public class UIWindowManager : SingletonMonoBehaviour<UIWindowManager>
{
	private const string WINDOW_PATH = "UIs/ItemTextWindow";

	private ItemTextWindow mWindow;

	// The item the open window shows; null for a text window.
	private Item mItem;

	public bool isOpen()
	{
		return mWindow && !mWindow.isState(UIWindowState.CLOSE);
	}

	public void close()
	{
		if (isOpen()) {
			mWindow.close();
		}
	}

	public Item getItemWindowItem()
	{
		return isOpen() ? mItem : null;
	}

	public void openTextWindow(GameObject iResumeObject, string iText)
	{
		getWindow(null).open(iResumeObject, ResponseType.CLOSE, Vector3.zero, null, iText);
	}

	/// <summary>
	/// Shows the item flying in from iFrom with its comment; an empty comment shows no text.
	/// </summary>
	public void openItemWindow(GameObject iResumeObject, Vector3 iFrom, Item iItem)
	{
		getWindow(iItem).open(iResumeObject, ResponseType.CLOSE, iFrom, iItem, iItem.getComment());
	}

	public void openItemWindow(GameObject iResumeObject, Vector3 iFrom, Item iItem, float iTime)
	{
		getWindow(iItem).open(iResumeObject, ResponseType.CLOSE, iFrom, iItem, iItem.getComment(), iTime);
	}

	/// <summary>
	/// Creates the window on first use and closes the one shown; remembers the item when the window
	/// will accept the open.
	/// </summary>
	private ItemTextWindow getWindow(Item iItem)
	{
		if (!mWindow) {
			mWindow = Instantiate(Resources.Load<ItemTextWindow>(WINDOW_PATH));
		}
		close();
		if (mWindow.isMembersOpenable()) {
			mItem = iItem;
		}
		return mWindow;
	}
}
