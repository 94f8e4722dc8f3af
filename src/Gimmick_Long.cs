/*
 * A press-and-hold gimmick. While held, it sets the gimmicks in checkGimmickId finished one by
 * one, one every checkTimer seconds, and after checkCount steps it marks its own gimmick finished.
 * The press start arms the hold and shows TapObj. Releasing or cancelling hides TapObj and, unless
 * the hold completed, clears the step gimmicks again. Awake clears all step gimmicks, and presses
 * are ignored once its own gimmick is finished.
 */
using UnityEngine;

/// <summary>
/// 長押しのギミックです。
/// </summary>
public class Gimmick_Long : GimmickController_Base
{
    public float checkTimer;
    public int checkCount;
    float startTimer;
    int startCount;
    public GimmickController_Base[] mGimick;
    public int[] checkGimmickId;
    public GameObject TapObj;
    bool tapFlg;
    bool tapStartFlg;






    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < checkGimmickId.Length; i++)
        {
            Gimmick Gimmick = Gimmicks.GetInstance().GetGimmick(checkGimmickId[i]);

            Gimmick.setFinish(false);
        }
    }


    public override void OnButtonActionHandler(TapBehaviour iTapBehaviour)
    {
        // tapFlg marks a hold in progress; tapStartFlg makes the next TapPress reset the counters.
        tapFlg = true;
        tapStartFlg = true;
        if (TapObj != null)
        {
            TapObj.SetActive(true);
        }

    }




    public override void TapPress(TapBehaviour iTapBehaviour)
    {
        if (Gimmicks.GetInstance().GetGimmick(getID()).isFinish())
        {
            return;
        }




        if (tapFlg)
        {
            if (tapStartFlg)
            {
                tapStartFlg = false;
                // Starting at checkTimer instead of 0 makes the first step fire on the first held
                // frame.
                startTimer = checkTimer;
                startCount = 0;
            }

            countTimer();
        }
    }

    public override void OnTappedExit(TapBehaviour iTapBehaviour)
    {
        Debug.Log("tapd");
        if (TapObj != null)
        {
            TapObj.SetActive(false);
        }
        tapFlg = false;
        Gimmick lGimmick = Gimmicks.GetInstance().GetGimmick(getID());

        if (!lGimmick.isFinish())
        {

            for (int i = 0; i < mGimick.Length; i++)
            {
                Gimmick setGimmick = Gimmicks.GetInstance().GetGimmick(checkGimmickId[i]);
                setGimmick.setFinish(false);
            }
        }
    }

    public override void TapPressCancel(TapBehaviour iTapBehaviour)
    {
        Debug.Log("test");
        OnTappedExit(iTapBehaviour);
       
    }


    private void countTimer()
    {
        // Example: with checkTimer 1 and checkCount 3, steps fire at about 0 s, 1 s and 2 s of
        // holding, and the third step sets this gimmick finished.
        startTimer += Time.deltaTime;
        if (startTimer >= checkTimer)
        {
       
            // Steps beyond mGimick.Length still count toward checkCount but set no gimmick.
            if (mGimick.Length > startCount)
            {
    
                Gimmick Gimmick = Gimmicks.GetInstance().GetGimmick(checkGimmickId[startCount]);
                Gimmick.setFinish(true);
            }
            startCount++;
            startTimer = 0;
        }
        // An equality test, so completion happens on the frame startCount reaches checkCount,
        // after which TapPress returns early.
        if (startCount == checkCount)
        {
            Gimmick Gimmick = Gimmicks.GetInstance().GetGimmick(getID());
            Gimmick.setFinish(true);
        }
    }
}
