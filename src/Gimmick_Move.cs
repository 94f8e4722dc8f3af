/*
 * A tap-driven mover: each tap toggles moveObj, or this object when moveObj is unset, between
 * movePoint and startPoint. The move is either instant or a 0.5 s iTween move, with MoveSe playing
 * on the way out and ResetSe on the way back. With loopFlg off, the first tap also marks the
 * gimmick finished, which blocks further taps, and on a later load Awake places the object at
 * movePoint. isMoving blocks taps until the tween's completion callback clears it.
 */
using UnityEngine;

/// <summary>
/// ギミックが移動する感じのギミック
/// </summary>
public class Gimmick_Move : GimmickController_Base
{
    public Vector3 movePoint;
    public Vector3 startPoint;
    public GameObject moveObj;
    bool moveFlg;
    bool isMoving;
    public bool loopFlg = true;
    public bool quickMove = true;

    public SEList MoveSe;
    public SEList ResetSe;
    protected override void Awake()
    {
        base.Awake();
        // Only a one-shot mover that has already run is restored; a looping mover always starts
        // where the scene placed it.
        if (!loopFlg && Gimmicks.GetInstance().GetGimmick(getID()).isFinish())
        {
            if (moveObj != null)
            {
                moveObj.transform.localPosition = movePoint;
            }
            else
            {

                gameObject.transform.localPosition = movePoint;
            }
        }
    }
    public override void Tapped(TapBehaviour iTapBehaviour)
    {
        base.Tapped(iTapBehaviour);

        // The finish flag is checked before it is set below, so a one-shot mover still moves on
        // its first tap.
        if (isMoving || Gimmicks.GetInstance().GetGimmick(getID()).isFinish())
        {
            return;
        }

        if (!loopFlg)
        {
            Gimmicks.GetInstance().GetGimmick(getID()).setFinish(true);
        }

        GameObject useObj;
        if (moveObj != null)
        {
            useObj = moveObj;
        }
        else
        {
            useObj = gameObject;
        }
        // moveFlg true means the object is at movePoint or heading there, so this tap sends it
        // back to startPoint.
        if (moveFlg)
        {

            if (quickMove)
            {
                useObj.transform.localPosition = startPoint;
            }
            else
            {
                isMoving = true;
                // oncomplete names moveComplete on this object, which clears isMoving when the
                // tween ends.
                iTween.MoveTo(useObj, iTween.Hash("x", startPoint.x, "y", startPoint.y, "z", startPoint.z, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "moveComplete", "oncompletetarget", this.gameObject));
   
            }
            moveFlg = false;
            playSE(ResetSe);
        }
        else
        {
            if (quickMove)
            {
                useObj.transform.localPosition = movePoint;
            }
            else
            {
                isMoving = true;
                iTween.MoveTo(useObj, iTween.Hash("x", movePoint.x, "y", movePoint.y, "z", movePoint.z, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "moveComplete", "oncompletetarget", this.gameObject));

            }
            moveFlg = true;
            playSE(MoveSe);
        }
    }

    void moveComplete()
    {
        isMoving = false;
    }
}
