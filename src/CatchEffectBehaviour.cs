/*
 * Shows a floating "very good" or "good" image that drifts upward and fades in. ShowEffect chooses
 * the sprite and starts a one-second upward tween and a 0.2-second fade. When the drift ends,
 * OnCompleteHandler puts the image back at its resting position and makes it transparent.
 * isTweening and isLastGetVeryGood are static, so every instance shares them; Awake clears
 * isTweening.
 */
using UnityEngine;
using Casual.Advertisements;

public class CatchEffectBehaviour : SingletonBehaviour<CatchEffectBehaviour>
{
    [SerializeField]
    private UnityEngine.UI.Image effectObject;
    [SerializeField]
    private Sprite veryGoodSprite;
    [SerializeField]
    private Sprite goodSprite;

    const float DEFAULT_POS_Y = 50.0f;
    /// <summary>
    /// The resting local y, read in Start. It is used to reset the image after each effect.
    /// </summary>
    float startPosY;

    static bool isLastGetVeryGood;

    private static bool isTweening;

    void Awake()
    {
        isTweening = false;
    }

    void Start()
    {
        startPosY = gameObject.transform.localPosition.y;
    }

    void Update()
    {
    }


    public void ShowEffect(bool isVeryGood)
    {
        // While an effect is playing, a new effect of the same kind is dropped. An effect of the
        // other kind stops the running tweens and restarts from the resting position.
        if (isTweening)
        {
            if (isLastGetVeryGood == isVeryGood || !isLastGetVeryGood == !isVeryGood)
            {
                isLastGetVeryGood = isVeryGood;
                return; // 前回表示した画像が2種類で同じならピック
            }
            else
            {
                iTween.Stop(this.gameObject);
                gameObject.transform.localPosition = new Vector3(0, startPosY); // 何気に連続で徳を取った際に前回割れた徳と今割れた徳の演出の干渉対策
            }
        }

        isLastGetVeryGood = isVeryGood;

        if (isVeryGood)
            effectObject.sprite = veryGoodSprite;
        else
            effectObject.sprite = goodSprite;

        isTweening = true;
        // Moves up by 1 local unit over one second after a 0.01-second delay. On completion,
        // iTween sends "OnCompleteHandler" to this object.
        iTween.MoveAdd(this.gameObject, iTween.Hash("y", 1, "time", 1.0f, "loopType", iTween.LoopType.none, "islocal", true, "delay", 0.01f, "easeType", iTween.EaseType.easeOutCirc,
            "oncomplete", "OnCompleteHandler", "oncompletetarget", this.gameObject));
        // Calls UpdateAlpha by name with values rising from 0 to 1 over 0.2 seconds.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.2f, "onUpdate", "UpdateAlpha"));
    }

    void UpdateAlpha(float value)
    {
        // The white tint keeps the sprite's own colours, so only the opacity changes.
        effectObject.color = new Color(1.0f, 1.0f, 1.0f, value);
    }

    private void OnCompleteHandler()
    {
        gameObject.transform.localPosition = new Vector3(0, startPosY);
        effectObject.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        // Clearing the flag lets the next ShowEffect start without the repeat check.
        isTweening = false;
    }
}
