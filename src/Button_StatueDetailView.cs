/*
 * Stores the tapped statue ID in DetailViewManager.nowStatueID, then switches the game state to
 * DetailView.
 */
using UnityEngine;

///<summary>
///仏像説明ビューに
///</summary>
public class Button_StatueDetailView : MonoBehaviour 
{
	public void ViewStatueDetail (int id)
	{
		DetailViewManager.nowStatueID = id;
		
		MainGameManager.NowGameState = MainGameManager.GameState.DetailView;
	}
}
