/*
 * When tapped, sends onTappedHandler with this button as the argument to the handler GameObject. A
 * missing handler or receiver is ignored.
 */
using UnityEngine;

public class BR_Button : TapBehaviour {
	public GameObject				handler;								//	ハンドラー

	private const string ON_TAPPED_HANDLER = "onTappedHandler";

	public override void Tapped(ref RaycastHit iHit){
		base.Tapped (ref iHit);
		if (!handler) {
			return;
		}
		handler.SendMessage (ON_TAPPED_HANDLER, this, SendMessageOptions.DontRequireReceiver);
	}
}
