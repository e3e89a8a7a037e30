/*
 * Turns on the stage-clear button and its tap prompt once the clear sound has had time to play.
 * PlaySE plays the sound and sets isBellPlayed. Update then adds up frame time, and after more
 * than bellSoundLength (2 seconds) it enables the button and shows tapObject.
 */
using DG.Tweening;
using UnityEngine;
using Casual.Advertisements;

public class StageClearController : MonoBehaviour
{
	private bool isBellPlayed;
	[SerializeField]
	private UnityEngine.UI.Button stageClearButton;
	float myTimer;
	float bellSoundLength = 2f;
	[SerializeField]
	private GameObject tapObject;

	void Awake()
	{
	}

	void Start()
	{
		myTimer = 0;
	}

	void Update()
	{
		if (isBellPlayed)
		{
			myTimer += Time.deltaTime;
			if(myTimer > bellSoundLength)
			{
				stageClearButton.enabled = true;
				tapObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// ベル音を鳴らします
	/// </summary>
	public void PlaySE()
	{
		SoundPlayManager.Instance.PlaySeClear();
		isBellPlayed = true;
	}
}
