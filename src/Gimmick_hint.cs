/*
 * Hint image that fades in on tap, stays for time seconds, then fades out. Awake sets the sprite's
 * alpha to 0.1; viewHint raises alpha by Time.deltaTime per frame up to 1, waits, then lowers it
 * back to 0.1, so each fade takes about 0.9 seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// タップしたらヒント画像を一定時間表示するギミック
/// </summary>
public class Gimmick_hint : GimmickController_Base
{
	public bool subView;					// サブビュー未制作時にチェック
	public SEList changeViewSE; 		// SEデータ
	public float time;					// 停止時間
	public SpriteRenderer mSpriterenderer;	

	private bool viewHintAlpha;
	private bool hintFlg = false;
		private float changeAlpha = 0.1f; 	// アルファ値の初期値

		// 初期化
	protected override void Awake ()
	{
		base.Awake ();
		mSpriterenderer.color = new Color(mSpriterenderer.color.r,mSpriterenderer.color.g, mSpriterenderer.color.b, changeAlpha);
	}

	//タップした時の処理
	public override void Tapped ( TapBehaviour iTapBehaviour )
	{
		base.Tapped ( iTapBehaviour );
		// hintFlg blocks new taps until the fade-out finishes, so only one fade coroutine runs at
		// a time.
		if (!hintFlg) {
			hintFlg = true;
			StartCoroutine (viewHint ());
			playSE (changeViewSE);
		}
	}

	private IEnumerator viewHint(){
		while (changeAlpha < 1f) {
			changeAlpha += Time.deltaTime;
			mSpriterenderer.color = new Color(mSpriterenderer.color.r,mSpriterenderer.color.g, mSpriterenderer.color.b, changeAlpha);
			yield return null;
		}
		yield return new WaitForSeconds (time);
		while (changeAlpha > 0.1f) {
			changeAlpha -= Time.deltaTime;
			mSpriterenderer.color = new Color(mSpriterenderer.color.r,mSpriterenderer.color.g, mSpriterenderer.color.b, changeAlpha);
			yield return null;
		}
		hintFlg = false;
	}

}
