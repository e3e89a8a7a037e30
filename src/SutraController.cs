/*
 * StopAnimation freezes the sutra animator on TrainingManager's stage2BackgroundObjects[3] at its
 * start, as Stage2MoveRight does. CatcherBehaviour.Stage2MoveLeft sets it running again at speed
 * 1.
 */
using UnityEngine;

public class SutraController : MonoBehaviour
{

	void Start()
	{

	}

	void Update()
	{

	}

	public void StopAnimation()
	{
        SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[3].GetComponent<Animator>().playbackTime = 0;
        SingletonBehaviour<TrainingManager>.Instance.stage2BackgroundObjects[3].GetComponent<Animator>().speed = 0;
	}
}
