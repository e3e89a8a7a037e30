using UnityEngine;

public class ShakeObject : MonoBehaviour {

	public float shakeTime = 0.5f;
	public float magnitude = 0.1f;
	private bool enabledFlg = false;
	public bool onEnabled = true;

	void Awake() {
		// With onEnabled false the first enable is skipped. OnDisable then clears the flag, so
		// later enables shake anyway.
		enabledFlg = !onEnabled;		// onEnabled が true だと enabledFlg が false のままだから
	}

	void OnEnable()
	{

		if (!enabledFlg)
		{
			Shake();
		}
	}

	void OnDisable()
	{
		enabledFlg = false;
	}

	public void Shake()
	{
		iTween.ShakePosition(
			this.gameObject,
			iTween.Hash(
				"x", magnitude,
				"y", magnitude,
				"time", shakeTime
			)
		);
		enabledFlg = true;
	}
}
