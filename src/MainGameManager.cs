using UnityEngine;

public class MainGameManager : MonoBehaviour {
    /**
     * MainGameManager s
     */
    private static MainGameManager instance;
    /// <summary>
    /// Looks the instance up in the scene on first access; returns null when no MainGameManager
    /// exists in the scene.
    /// </summary>
    public static MainGameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (MainGameManager)FindObjectOfType(typeof(MainGameManager));
            }
            return instance;
        }
    }


    public enum GameState
    {
        Init,         // 初期化
        Start,  //スタート

        Logo,         // ロゴ

        Opening,         // オープニング

        CommonStory,                // 共通ストーリー

        Training,              // おさんぽ

        TrainingTutorial,   // おさんぽチュートリアル

        StoryAfterTraining,         // おさんぽあとストーリー

        Sculpture,        // 仏像削る上ストーリー

        SculptureTutorial,  // 仏像削るチュートリアル

        BuddhaStory,    // 仏像妄想

        StoryAfterRankUp,           //RankUp部舗装後のストーリー

        RankUp,               // RankＵＰ画面

        DetailView,         // もっと見る一台見返す

        Memory,               // 今まで手に入れた仏像一覧

        SelectedEnding, //動物になって選択式

        TrueEnding,         // ほんとのテーリー

        End,                  // 最後のロゴ
    }
    /// <summary>
    /// Static, so the state outlives this component and is shared by every caller; Start resets it
    /// to Init.
    /// </summary>
    public static GameState NowGameState { get; set; }



	// Use this for initialization
	void Start () {
        // Every scene load that starts a MainGameManager puts the state back to Init, whatever it
        // was before.
        NowGameState = GameState.Init;
	}


    public void GameStart()
    {
        Debug.Log("" );
        // Moves the state from Init to Start; nothing here checks the state it is leaving.
        NowGameState = GameState.Start;
    }
	
	
	// Update is called once per frame
	void Update () {
	
	}



    

    /**
     * MainGameManager e
     */
}
