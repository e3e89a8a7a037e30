/*
 * Ends a story scroll tween: it clears StoryManager.isITweenMoving and sets the story ScrollRect
 * back to elastic movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewController : MonoBehaviour
{
	/// <summary>
	/// 修行パートのアイテムが全て画面外へ移動し終わった段階で呼ばれるコールバック関数です
	/// </summary>
	private void OnCompleteHandlerStory()
	{
		StoryManager.isITweenMoving = false;
		SingletonBehaviour<StoryManager>.Instance.SetScrollRectMovementType(ScrollRect.MovementType.Elastic);
	}
}
