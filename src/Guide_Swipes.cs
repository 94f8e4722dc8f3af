/*
 * Swipe guide that plays its two Guide_Swipe animations when the object named Blind is tapped,
 * then destroys itself once the left animation stops. It also destroys itself as soon as
 * isFlickPrev is true for the main viewer's current view.
 */
using UnityEngine;

/// <summary>
/// ガイドの移動のエフェクト
/// </summary>
public class Guide_Swipes : ButtonGroup
{
		public Animation guideSwipe_left;			//exp ガイド左
		public Animation guideSwipe_right;		//exp ガイド右

		private bool mIsTapped;

	//exp ガイドタップ時の処理
		//シーンごとに指定する
		public override void OnButtonActionHandler ( TapBehaviour iTapBehaviour )
		{
				// mIsTapped makes only the first Blind tap count.
				if ( mIsTapped ) {
						return;
				}

				if ( iTapBehaviour.name == "Blind" ) {
						finish ();
						mIsTapped = true;
				}

		}

	//ガイドの終了処理
		public void finish ()
		{

				guideSwipe_left.Play ( "Guide_Swipe" );
				guideSwipe_right.Play ( "Guide_Swipe" );
		
		}

	//どちらか方向に移動したらオブジェクト削除
		private void Update ()
		{
				if ( SingletonMonoBehaviour<ViewerManager>.GetInstance ().mainViewer.getCurrentView ( ).isFlickPrev ( ) ) {
						Destroy ( this.gameObject );
				}

				if ( !mIsTapped ) {
						return;
				}

				if ( !guideSwipe_left.isPlaying ) {
						Destroy ( this.gameObject );
				}
		}

		protected override void Awake ()
		{
				base.Awake ();
				mIsTapped = false;
		}
}
