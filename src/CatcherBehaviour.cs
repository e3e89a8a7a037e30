/*
 * Moves the catcher character in a pattern chosen by the current rank. Each step is an iTween
 * tween whose "oncomplete" string names the next method on this object, so renaming any of those
 * methods breaks the chain. Rank 0 and unlisted ranks ping-pong horizontally and flip the image.
 * Rank 1 moves only through Stage1Move and Stage1Stop, and Update keeps it inside x ±250. Ranks 2
 * and 4 loop forever and switch TrainingManager background objects on and off. Rank 3 walks,
 * steps, jumps and walks back while the background slides. Rank 5 walks to the centre, and
 * Stage5MoveToRight starts a run that returns there.
 */
using UnityEngine;
using DG.Tweening;
using Casual.Advertisements;

public class CatcherBehaviour : SingletonBehaviour<CatcherBehaviour>
{
    [SerializeField]
    private GameObject getEffect;
    [SerializeField]
    private GameObject catcherImageObject;
    /// <summary>
    /// Static scratch copies of the image scale. They are written only by TurnImage.
    /// </summary>
    static float scaleX;
    static float scaleY;

    const float STAGE_3_MOVE_SLOW_TIME = 6.0f;
    const float STAGE_3_MOVE_FAST_TIME = 2.0f;
    float nowMoveSpeed = STAGE_3_MOVE_SLOW_TIME;
    
    void Start()
    {
        Move();
    }

    // Update is called once per frame
    void Update()
    {
        // The per-frame bounds check applies only to rank 1.
        if (UserData.NowRank != 1)
            return;
            
        Vector3 nowPos = gameObject.transform.localPosition;

        // Past either edge, the image flips and the tween stops. The position is pulled back to
        // ±249 so that the next frame does not trigger the check again, and then Stage1Stop runs.
        if (nowPos.x > 250)
        {
            TurnImage();
            iTween.Stop(gameObject);
            gameObject.transform.localPosition = new Vector3(249, gameObject.transform.localPosition.y);
            Stage1Stop();
        }
        else if (nowPos.x < -250)
        {
            TurnImage();
            iTween.Stop(gameObject);
            gameObject.transform.localPosition = new Vector3(-249, gameObject.transform.localPosition.y);
            Stage1Stop();
        }
    }

    private void Move()
    {
        switch (UserData.NowRank)
        {
            case 0:
                // Ping-pongs toward local x 250 over 3 seconds. OnCompleteHandler flips the image
                // for rank 0 when a leg finishes.
                iTween.MoveTo(gameObject, iTween.Hash("x", 250, "easeType", iTween.EaseType.easeInOutQuad, "time", 3, "loopType", iTween.LoopType.pingPong,
                "islocal", true, "oncomplete", "OnCompleteHandler", "oncompletetarget", this.gameObject));
                break;
            case 1:
                break;
            case 3:
                // Walks linearly to x 257 over 3 seconds, which starts the chain Stage3Move2,
                // Stage3Move3, Stage3Move4. That chain ends in OnCompleteHandler, which calls Move
                // again, so rank 3 loops.
                iTween.MoveTo(gameObject, iTween.Hash("x", 257, "easeType", iTween.EaseType.linear, "time", 3, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "Stage3Move2", "oncompletetarget", this.gameObject));
                break;
            case 2:
                // Rank 2 shows the first stage 2 background object before the left/right loop
                // starts.
                SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[0].SetActive(true);
                Stage2MoveLeft();
                break;
            case 4:
                // Rank 4 starts with objects 0 and 2 shown and object 1 hidden. OutFromWaterfall
                // and Stage4Turn then swap objects 1 and 2 on each cycle.
                SingletonBehaviour<TrainingManager>.Instance.stage4BackgroundObjects[0].SetActive(true);
                SingletonBehaviour<TrainingManager>.Instance.stage4BackgroundObjects[2].SetActive(true);
                SingletonBehaviour<TrainingManager>.Instance.stage4BackgroundObjects[1].SetActive(false);
                StayInWaterfall();
                break;
            case 5:
                Stage5MoveToCenter();
                break;
            case 6:
                break;
            default:
                iTween.MoveTo(gameObject, iTween.Hash("x", 250, "easeType", iTween.EaseType.easeInOutQuad, "time", 3, "loopType", iTween.LoopType.pingPong,
                "islocal", true, "oncomplete", "OnCompleteHandler", "oncompletetarget", this.gameObject));
                break;
        }
    }

    private void OnCompleteHandler()
    {
        // Rank 3 restarts its sequence here. Ranks 1, 2, 4 and 5 drive their own chains, so
        // nothing happens for them. Every other rank flips the image.
        switch (UserData.NowRank)
        {
            case 0:
                TurnImage();
                break;
            case 3:
                Move();
                break;
            case 1:
            case 2:
            case 4:
            case 5:
                break;
            default:
                TurnImage();
                break;
        }
    }

    /// <summary>
    /// Stage01専用動作です。
    /// </summary>
    public void Stage1Stop()
    {
        // Adds 0 on x over one second, so this tween moves nothing.
        iTween.MoveAdd(gameObject, iTween.Hash(

                "x", 0, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none,
                "islocal", true
                ));
    }

    public void Stage1Move()
    {
        // The distance depends on the facing. A scale x of 1 gives a move of -3, and a scale x of
        // -1 gives +3, so TurnImage reverses the walking direction.
        iTween.MoveAdd(gameObject, iTween.Hash(

                "x", 3f * catcherImageObject.transform.localScale.x * -1, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none,
                "islocal", true
                ));
    }

    private void Stage3Move2()
    {
        // Plays the step animation and holds still for 0.3 seconds with a zero-distance tween
        // before the jump.
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation3_2");
        iTween.MoveAdd(gameObject, iTween.Hash(
                "x", 0, "easeType", iTween.EaseType.linear, "time", 0.3f, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "Stage3Move3", "oncompletetarget", this.gameObject
                ));
    }

    private void Stage3Move3()
    {
        // A 0.1-second hop to (327, -115). The two-argument Vector3 sets z to 0.
        iTween.MoveTo(gameObject, iTween.Hash(
                "position", new Vector3(327, -115), "easeType", iTween.EaseType.linear, "time", 0.1f, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "Stage3Move4", "oncompletetarget", this.gameObject
                ));
    }

    private void Stage3Move4()
    {
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation3_1");
        // Walks back to (-250, -190) over one second. MoveBackGround also uses its default of one
        // second, so the two motions end together.
        iTween.MoveTo(gameObject, iTween.Hash(
                "position", new Vector3(-250, -190), "easeType", iTween.EaseType.easeInOutQuad, "time", 1, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "OnCompleteHandler", "oncompletetarget", this.gameObject
                ));
        SingletonBehaviour<BackgroundBehaviour>.Instance.MoveBackGround();
    }

    public void TurnImage()
    {
        // Negates x and keeps y. The two-argument Vector3 sets z to 0.
        Vector3 scale = catcherImageObject.transform.localScale;
        scaleX = scale.x;
        scaleY = catcherImageObject.transform.localScale.y;
        catcherImageObject.transform.localScale = new Vector3(scaleX * -1, scaleY);
    }

    public void ShowGetVirtueEffect()
    {
        // Switching the effect off first makes sure it is switched on again on every call, even
        // when it was already active.
        if (getEffect.activeSelf)
        {
            getEffect.SetActive(false);
        }
        getEffect.SetActive(true);
    }

    private void Stage2MoveLeft()
    {
        // Walks left to x -210 over 6 seconds while the sutra animator on background object 3
        // plays at normal speed.
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation2_1");
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", -210, "easeType", iTween.EaseType.linear, "time", 6f, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "Stage2MoveRight", "oncompletetarget", this.gameObject
                ));
        SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[3].GetComponent<Animator>().speed = 1;
        SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[3].GetComponent<Animator>().Play("SutraAnimation");
    }

    private void Stage2MoveRight()
    {
        // Stops the sutra animator at its start by setting time 0 and speed 0.
        SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[3].GetComponent<Animator>().playbackTime = 0;
        SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[3].GetComponent<Animator>().speed = 0;
        // The paper object slides out to x 710 in 1 second and is hidden when it arrives. After a
        // 1.1-second delay it slides back to 0 in 0.5 seconds and is shown again. Both callbacks
        // are sent to this object.
        iTween.MoveTo(SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[0], iTween.Hash(
                "x", 710, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "PaperInvisible", "oncompletetarget", this.gameObject
                ));
        iTween.MoveTo(SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[0], iTween.Hash(
                "x", 0, "easeType", iTween.EaseType.linear, "time", 0.5f, "delay", 1.1f, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "PaperVisible", "oncompletetarget", this.gameObject
                ));
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation2_2");
        // Walks right to x 200 in 2 seconds, then goes left again, so the loop lasts 6 + 2
        // seconds.
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", 200, "easeType", iTween.EaseType.linear, "time", 2f, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "Stage2MoveLeft", "oncompletetarget", this.gameObject
                ));
    }

    private void PaperInvisible()
    {
        SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[1].SetActive(false);
    }

    private void PaperVisible()
    {
        SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[1].SetActive(true);
    }

    private void StayInWaterfall()
    {
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation4_1");
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", 0, "y", -182, "easeType", iTween.EaseType.linear, "time", 2, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "OutFromWaterfall", "oncompletetarget", this.gameObject
                ));
    }

    private void OutFromWaterfall()
    {
        SingletonBehaviour<TrainingManager>.Instance.stage4BackgroundObjects[2].SetActive(false);
        SingletonBehaviour<TrainingManager>.Instance.stage4BackgroundObjects[1].SetActive(true);
        // If the image's x scale is exactly 1, the catcher steps out to x 221. Any other value,
        // including -1, gives -221.
        int positionX = 0;
        if (catcherImageObject.transform.localScale.x == 1)
        {
            positionX = 221;
        }
        else
        {
            positionX = -221;
        }

        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation4_2");
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", positionX, "y", -204, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "ShakeWithCold", "oncompletetarget", this.gameObject
                ));
    }

    private void ShakeWithCold()
    {
        // Moves to the spot it already reached in OutFromWaterfall. The one-second tween acts as a
        // pause while the shiver animation plays.
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation4_3");
        int positionX = 0;
        if (catcherImageObject.transform.localScale.x == 1)
        {
            positionX = 221;
        }
        else
        {
            positionX = -221;
        }

        iTween.MoveTo(gameObject, iTween.Hash(
                "x", positionX, "y", -204, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "IntoWaterfall", "oncompletetarget", this.gameObject
                ));
    }

    private void IntoWaterfall()
    {
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation4_4");
        // Goes back into the waterfall at (0, -182) over one second.
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", 0, "y", -182, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "Stage4Turn", "oncompletetarget", this.gameObject
                ));
    }

    private void Stage4Turn()
    {
        // Restores the waterfall background state, flips the facing and forces y scale to 1, then
        // starts the next cycle. Each cycle therefore comes out on the opposite side from the one
        // before.
        SingletonBehaviour<TrainingManager>.Instance.stage4BackgroundObjects[2].SetActive(true);
        SingletonBehaviour<TrainingManager>.Instance.stage4BackgroundObjects[1].SetActive(false);
        catcherImageObject.transform.localScale = new Vector3(catcherImageObject.transform.localScale.x * -1, 1);
        StayInWaterfall();
    }
    
    /// <summary>
    /// SalutationForBuddha only plays an animation, so rank 5 waits at the centre until
    /// Stage5MoveToRight is called.
    /// </summary>
    private void Stage5MoveToCenter()
    {
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation5_1");
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", 0, "easeType", iTween.EaseType.linear, "time", 3, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "SalutationForBuddha", "oncompletetarget", this.gameObject
                ));
    }

    private void SalutationForBuddha()
    {
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation5_2");
    }
    
    public void Stage5MoveToRight()
    {
        gameObject.GetComponentInChildren<Animator>().Play("CatcherAnimation5_1");
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", 313, "easeType", iTween.EaseType.linear, "time", 3, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "Stage5BackToLeft", "oncompletetarget", this.gameObject
                ));
    }

    private void Stage5BackToLeft()
    {
        // Runs back to x -313 in 0.5 seconds while the background slides for the same 0.5 seconds,
        // then walks to the centre again.
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", -313, "easeType", iTween.EaseType.linear, "time", 0.5f, "loopType", iTween.LoopType.none,
                "islocal", true, "oncomplete", "Stage5MoveToCenter", "oncompletetarget", this.gameObject
                ));
        SingletonBehaviour<BackgroundBehaviour>.Instance.MoveBackGround(0.5f);
    }

    }
