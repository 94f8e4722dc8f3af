/// <summary>
/// タップしたらサブビューを開くギミック
/// </summary>
public class Gimmick_OpenSubView : GimmickController_Base
{
	public string addViewStringID = string.Empty;	// サブビューのID

	// タップした時の処理
	public override void Tapped ( TapBehaviour iTapBehaviour )
	{
			openView ();
	}

	// サブビューを開く
	private void openView ( )
	{
			// Every tap asks the ViewerManager to switch to the view named by addViewStringID,
			// passing false as its second argument.
			SingletonMonoBehaviour<ViewerManager>.GetInstance ().changeView ( addViewStringID, false );
	}
}
