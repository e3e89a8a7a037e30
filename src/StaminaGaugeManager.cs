/*
 * Shows stamina as a 0-to-1 slider. Start snaps the slider to NowStamina / MaxStamina, and Update
 * then moves the shown value toward that ratio by ADD_SPEED per frame without overshooting.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaGaugeManager : MonoBehaviour {
    /// <summary>
    /// A per-frame step, so the speed depends on frame rate; going from empty to full takes about
    /// 34 frames.
    /// </summary>
    const float ADD_SPEED = 0.03f;
    [SerializeField]
    Slider slider;

    static float visibleValue;//見た目上のスライダーの値
    static float nowValue;//実データのスライダーの値

    void Awake() {
        slider.minValue = 0f;
        slider.maxValue = 1f;
        nowValue = 0f;
    }

    // Use this for initialization
    void Start() {
        ApplyGaugeValueImmediately();
        StatusInfoController.UpdateStaminaText();
        StatusInfoController.UpdateRankNameText();
    }

    // Update is called once per frame
    void Update() {
        ApplyGaugeValueSmoothly();
    }

    /// <summary>
    /// スライダー即時反映　
    /// </summary>
    void ApplyGaugeValueImmediately() {
        // Skipped when MaxStamina is 0, which avoids dividing by zero.
        if (UserData.MaxStamina == 0)
            return;
        
        visibleValue = (float)UserData.NowStamina / (float)UserData.MaxStamina;
        slider.value = visibleValue;
    }

    /// <summary>
    /// スライダー緩やかに反映
    /// </summary>
    void ApplyGaugeValueSmoothly() {
        if (UserData.MaxStamina == 0)
            return;
        
        float nowValue = (float)UserData.NowStamina / (float)UserData.MaxStamina;
        if (visibleValue < nowValue) {
            //回復した時の処理
            visibleValue += ADD_SPEED;

            if (visibleValue > nowValue) {
                //ポップしたら
                visibleValue = nowValue;
            }
        }

        // For example, shown 0.50 with a target of 0.52: the first branch gives 0.53, which is
        // clamped to 0.52, so this branch does not also fire.
        if (visibleValue > nowValue) {
            //減った時
            visibleValue -= ADD_SPEED;

            if (visibleValue < nowValue) {
                //ポップしたら
                visibleValue = nowValue;
            }
        }

        slider.value = visibleValue;
    }
}
