/*
 * Shakes the object with iTween, automatically on activation when onEnabled is set; hasShaken
 * blocks a repeat until the object is disabled.
 */
using UnityEngine;

public class ShakeObject : MonoBehaviour {

	public float shakeTime = 0.5f;
	public float magnitude = 0.1f;
	private bool hasShaken = false;
	public bool onEnabled = true;

	void Awake() {
		hasShaken = !onEnabled;		// onEnabled が true だと hasShaken が false のままだから
	}

	void OnEnable()
	{

		if (!hasShaken)
		{
			Shake();
		}
	}

	void OnDisable()
	{
		hasShaken = false;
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
		hasShaken = true;
	}
}
