/// <summary>
/// タップすると開閉するギミック
/// </summary>
public class Gimmick_TappedOpenClose : Gimmick_OpenClose {

	//TAPされた時の処理
	public override void Tapped( TapBehaviour iTapBehaviour )
	{
			base.Tapped ( iTapBehaviour );
			// Toggles CLOSE and OPEN, passing true; any other state is left unchanged.
			if (getState() == State.CLOSE) {
			open (true);
			}else if (getState() == State.OPEN) {
			close (true);
			}
	}
}
