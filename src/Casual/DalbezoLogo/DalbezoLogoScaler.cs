/*
 * Sizes the logo screen once in Awake. The background becomes a square whose side is the longer
 * axis of the configured reference resolution. The logo is scaled by that reference against a
 * fixed 1136 base, then shrunk further for landscape.
 */
using UnityEngine;

namespace Casual.DalbezoLogo
{
    // Canvas Scaler で固定スケール後にカットされる問題に対応するため
    // スケール固定前の基準解像度を指定して、手動で拡縮します。
    public class DalbezoLogoScaler : MonoBehaviour
    {
        // 横長の時は拡縮比率に応じて以下の倍率を適用する
        private const float LandscapeLogoMagnification = 0.9f;
        /// <summary>
        /// Both axes are 1136, so the divisor is the same whichever axis is chosen.
        /// </summary>
        private static Vector2 BaseReferenceResolution = new Vector2(1136, 1136);

        public GameObject logoObj;
        public RectTransform bgImage;
        public Vector2 canvasScalerReferenceResolution = new Vector2(640, 1136);

        private void Awake()
        {
            // 背景画像のサイズ調整
            var screenSize = Mathf.Max(canvasScalerReferenceResolution.x,
                                        canvasScalerReferenceResolution.y);
            bgImage.sizeDelta = new Vector2(screenSize, screenSize);

            // ロゴ画像の拡縮処理
            // 本来の基準解像度から何倍に拡大縮小するか調べる
            float magnification;
            // A square resolution counts as portrait, so 1136x1136 gives 1.0 without the landscape
            // factor. Portrait 750x1334 gives about 1.174; landscape 1136x640 gives 1.0 × 0.9 =
            // 0.9.
            if (canvasScalerReferenceResolution.x <= canvasScalerReferenceResolution.y)
            {
                // 縦長の場合
                magnification = canvasScalerReferenceResolution.y / BaseReferenceResolution.y;
            }
            else
            {
                // 横長の場合
                magnification = canvasScalerReferenceResolution.x / BaseReferenceResolution.x;
                magnification *= LandscapeLogoMagnification;
            }

            // The two-argument Vector3 constructor sets z to 0.
            logoObj.transform.localScale = new Vector3(magnification, magnification);
        }
    }
}
