/*
 * Appends a game-start call to the inherited callBack when this tutorial close button wakes.
 */
using UnityEngine;

//チュートリアル用閉じるボタン

public class Button_PopupCloseTutorial : Button_PopupCloseAnimation
{

	void Awake ()
	{
		callBack += () => {
			MainGameManager.Instance.GameStart();
		};
	}

}
