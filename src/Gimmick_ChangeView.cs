/*
 * Switches the viewer to the view named changeViewName when tapped. For RIGHT and LEFT transitions
 * it first slides the parent object 240 units sideways, scales it up twofold and fades it out. It
 * waits for those tweens to end and only then changes the view. Every other transition type
 * changes the view at once with a fade-in. The optional ColiderObj is active only while the
 * animation runs. The name is normalized in Awake, and from the inspector context menu, by
 * removing any "View_" text.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ビュー遷移ギミッククラス
/// </summary>
public class Gimmick_ChangeView : GimmickController_Base
{
    #region Public Property

    /// <summary>
    /// 切り替える場合名前
    /// </summary>
    [ContextMenuItem("Check and Set", "checkChangeViewName")]
    public string changeViewName = string.Empty;

    /// <summary>
    /// 遷移のタイプ
    /// </summary>
    public TransitionType transitionType;

    /// <summary>
    /// サブビューかどうか
    /// </summary>
    public bool subView;

    /// <summary>
    /// 切り替え時の効果音
    /// </summary>
    public SEList changeViewSE;

    /// <summary>
    /// 遷移アニメーション中に有効にするオブジェクト
    /// </summary>
    public GameObject ColiderObj;
    #endregion
    #region Public Functions

    /// <summary>
    /// Tapした時の関数
    /// </summary>
    /// <param name="iTapBehaviour"></param>
    public override void Tapped(TapBehaviour iTapBehaviour)
    {
        base.Tapped(iTapBehaviour);

        // RIGHT slides the parent to local x -240 over 0.8 s; LEFT below is the mirror image at
        // +240.
        if (transitionType == TransitionType.RIGHT)
        {
            iTween.MoveTo(this.gameObject.transform.parent.gameObject, iTween.Hash("x", -240, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.linear));
            StartCoroutine(viewAnimation());
            
        }
        else if (transitionType == TransitionType.LEFT)
        {
            iTween.MoveTo(this.gameObject.transform.parent.gameObject, iTween.Hash("x", 240, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.linear));
            StartCoroutine(viewAnimation());
        }
        else
        {
            // subView is inverted here, so a subview passes false as changeView's second argument.
            ViewerManager.GetInstance().changeView(changeViewName, !subView, TransitionType.FADE_IN);

        }
        // The sound plays at tap time in every branch, not when the animation ends.
        playSE(changeViewSE);
    }

    private IEnumerator viewAnimation()
    {
        if (ColiderObj != null)
        {
            ColiderObj.SetActive(true);
        }

        // Takes the iTween component on the parent as it is right after the MoveTo has started.
        iTween mTween = this.gameObject.transform.parent.GetComponent<iTween>();
        iTween.ScaleTo(this.gameObject.transform.parent.gameObject, iTween.Hash("x", 2f, "y", 2f, "islocal", true, "time", 0.8f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(this.gameObject.transform.parent.gameObject, iTween.Hash("a", 0, "time", 1.0f));

        // iTween removes its component when a tween finishes, so polling until the reference
        // becomes null waits out that tween. The second lookup and loop then wait out any tween
        // still on the parent.
        while (mTween != null)
        {
            yield return null;
        }
        mTween = this.gameObject.transform.parent.GetComponent<iTween>();


        while (mTween != null)
        {
            yield return null;
        }

        if (ColiderObj != null)
        {
            ColiderObj.SetActive(false);
        }
        ViewerManager.GetInstance().changeView(changeViewName, !subView, TransitionType.FADE_IN);

    }

    private void checkChangeViewName()
    {
        if (changeViewName.Contains("View_"))
        {
            // Replace removes every occurrence, so "View_Room" becomes "Room".
            changeViewName = changeViewName.Replace("View_", string.Empty);
        }
    }
    #endregion

    protected override void Awake()
    {
        base.Awake();
        checkChangeViewName();
    }

}
