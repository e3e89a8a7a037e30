/*
 * At Start, animates a tutorial arrow, but only while the story is in its tutorial major ID. On
 * minor step 2 the arrow is placed at (-77, -87) and ping-pongs to x 230 every 2 seconds. On other
 * steps it pulses between its own scale and finalScale. Outside the tutorial it does not move.
 */
using UnityEngine;

public class TutorialArrowController : MonoBehaviour
{
	[SerializeField]
	private float finalScale;

	void Start()
	{
		Move();
	}
	void Update()
	{

	}

	private void Move()
	{
		if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.TUTORIAL)
		{
			if (UserData.NowStoryMinorID == 2)
			{
				gameObject.transform.localPosition = new Vector3(-77f, -87f);
				iTween.MoveTo(gameObject, iTween.Hash("x", 230, "easeType", iTween.EaseType.easeInOutQuad, "time", 2, "loopType", iTween.LoopType.pingPong, "islocal", true));
			}
			else
			{
				// The two-argument Vector3 gives a target z scale of 0.
				iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(finalScale, finalScale), "easeType", iTween.EaseType.easeInOutQuad, "time", 1, "loopType", iTween.LoopType.pingPong, "islocal", true));
			}
		}
	}
}
