/*
 * Keeps player progress and save values as static properties shared by the whole game; the
 * lifecycle methods are empty. Init sets new-game defaults and allocates every array.
 * InitForAfterEnding starts a new cycle after an ending: it resets training, stamina, rank, story
 * position and ending bookkeeping and increments TransmigrationCount. It keeps collected Buddha
 * counts, story flags and totals. SaveAllUserData passes the current values one by one to the
 * SaveDataManager singleton.
 */
using UnityEngine;

/// <summary>
/// ユーザーの保存データ
/// </summary>
public class UserData : MonoBehaviour {

    /// <summary>
    /// In Init, ENDING_KIND_NUM sets the size of isEndingShowed, and TUTORIAL_KIND_NUM plus one
    /// sets the size of isTutorialShowed.
    /// </summary>
    public const int DEAFAULT_USE_STAMINA = 1;				//デフォルトで使用する体力
    public const int REQ_SCULP_COUNT = 60;                     //必要な彫刻の数
    public const int ENDING_KIND_NUM = 3;						//エンディングの数
	public const int TUTORIAL_KIND_NUM = 5;					    //チュートリアルの数

    //修行中に保持
    /*変わり続ける*/
    public static float NowVirtueQuantity { set; get; }             //現在の功徳量
    /// <summary>
    /// Both init methods reset it to 0, and SaveAllUserData writes it.
    /// </summary>
    public static int NowStage { set; get; }                        //修行中のどこにいるか。0:コンテニュー時の演出中,1:タップすれば功徳が落ちる状態,2:落ち続ける状態,3:FEVER状態
    /// <summary>
    /// Init resets this to 0, while InitForAfterEnding sets it to -1. SaveAllUserData writes
    /// neither this nor NowVirtuePositionsOnField.
    /// </summary>
    public static int NowVirtueQuantityOnField { set; get; }        //現在の画面上の功徳数
    /// <summary>
    /// Both init methods replace it with a new 30-slot array, so any earlier positions are dropped.
    /// </summary>
    public static Vector2[] NowVirtuePositionsOnField { set; get; } //初期化後から離散的に使い回されるデータ

    /*傾向はあるが変わる可能性がある*/
    public static float TotalVirtueQuantity { set; get; }           //総功徳数

    /*使いまわされるが変わることはない*/
    public static bool IsTrainingFase { set; get; }                 //修行中かどうか
    public static int NowStamina { set; get; }                      //現在の体力
    /// <summary>
    /// SaveAllUserData does not write it. Both init methods set it to
    /// LevelDesignConst.DEFAULT_MAX_STAMINA (30) and fill NowStamina up to it.
    /// </summary>
    public static int MaxStamina { set; get; }                      //最大の体力

    public static int NowSculpCount { set; get; }                   //現在の彫刻のカウント数

	//現在地とセーブ
    public static int NowRank { set; get; }                         //現在のランク
    /// <summary>
    /// In both init methods, the story position starts at chapter 1, episode 1, page 0.
    /// </summary>
    public static int NowStoryMajorID { set; get; }                 //現在章ID
    public static int NowStoryMinorID { set; get; }                 //現在話ID
	public static int NowStoryPageID { set; get; }                     //現在ページID
    /// <summary>
    /// Init stores it as UTC. SaveAllUserData writes it, like every DateTime here, with ToString(),
    /// whose text follows the current culture. Whatever parses it must use the same culture.
    /// </summary>
    public static System.DateTime LastActiveTime { set; get; }      //ゲームをやめたときの時間
    public static bool IsOpeningAlreadyShowed { set; get; }	        //ゲームを始めたときにOpeningが表示しされているか
    public static bool IsTrainingTutorialAlreadyShowed { set; get; }	//トレーニング画面でのチュートリアルが1度表示されているか
    public static bool IsSculptureTutorialAlreadyShowed { set; get; }	//彫刻画面でのチュートリアルが1度表示されているか

    //ブッダの数----------------------------
    public static int[] WoodBuddhaQuantity { set; get; }
    /// <summary>
    /// Both count arrays are indexed by Buddha id and have BUDDHA_ID_MAX (20) slots, so ids run
    /// from 0 to 19.
    /// </summary>
    public static int[] GoldBuddhaQuantity { set; get; }

    //おみくじ
	public static int LastOracleBuddhaId  { set; get; }						//最後に引いたおみくじの種類
	/// <summary>
	/// Init sets it to one day before the current UTC time.
	/// </summary>
	public static System.DateTime LastOracleTime  { set; get; }				//最後におみくじを引いた時間

	/** 輪廻のレベル */
	public static int TransmigrationCount { set; get; }

    /* エンディングを見たかどうか */
	public static bool[] isEndingShowed { set; get; }

    /**真ルート獲得導線を見たかどうか */
    public static bool isSpecialBuddhaGetRouteShowed { set; get; }
    /** いまどのエンディング中か */
    public static int nowEndingID { set; get; }
    /** 最後に取得した彫刻 */
    public static int lastGetStatueID { set; get; }
    /** 最後に進めた真ルートの進行度 */
    public static int lastGetStatueMaterialID { set; get; }
    /** ゲームを終了せずに仏を獲得せず、進む連打でエンディングを見なかったときのフラグ歴 */
    public static bool isIllegalExitFromGetBuddha { set; get; }
    /** エンディングセレクトがスキップされて本編に戻ったときのフラグ */
    public static bool isExitFromEndingSelect { set; get; }
    /** エンディング選択後に人生を再生しないでゲーム終了されたときのフラグ */
    public static int lastExitFromNormalEnding { set; get; }

    /** 最後にレビュー依頼のポップアップを非表示にしたかどうか */
    public static bool neverShowReviewDialog { set; get; }

    /** エンディングのスタッフロールポップアップを非表示にしたかどうか */
    public static bool neverShowStaffRollReviewDialog { set; get; }

    /** 最後に動画視聴をした時間 */
    public static System.DateTime lastPlayAdMovieTime { set; get; }
    /** 最後に使っていた曼荼羅のID */
    public static int[] lastBuddhaMaterial { set; get; }
    /** 最後に使っていたしごきの背景ちゃんバグ */
    public static int lastCorrectionBackgroundImageID { set; get; }
    /** 功徳を最大で何個作ったか */
    public static int virtueCreateMax { set; get; }
    /** チュートリアルの時刻毎フラグ */
    public static bool[] isTutorialShowed { set; get; }
    /** 悟り画面で人分けがされた時刻毎フラグ */
    public static bool[] isBuddhaInformationShowed { set; get; }
    /** 最後にシェア報酬を獲得した時間 */
    public static System.DateTime lastShareRewardGetTime { set; get; }
    /** 動画報酬を獲得したかどうか */
    public static bool[] isMovieRewardGot { set; get; }
    /** 本名を見る権限 */
    public static bool isBuddhaNameVisible { set; get; }
    /** 最後に功徳を発芽させた時刻 */
    public static System.DateTime virtueCureStartTime { set; get; }

    /*ストーリーが読まれたかどうかを章別で記憶する*/
    //1章
    public static bool[] isStoryShowed { set; get; }
    //3章
    public static bool[] isBuddhaStoryShowed { set; get; }
    //4章
    public static bool[] isEndingStoryShowed { set; get; }
    //5章
    public static bool[] isOtherStoryShowed { set; get; }

    // Use this for initialization
    void Awake () 
	{
		
	}

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

    /// <summary>
    /// Sets up a fresh game: zero virtue, full stamina, the first story page, no Buddhas and every
    /// flag cleared. It allocates each array at its fixed size: 20 per Buddha, 7 movie rewards, and
    /// 14, 20, 5 and 3 story flags. It also forces MainGameManager.NowGameState to Init.
    /// InitForAfterEnding indexes isMovieRewardGot without allocating it, so this must run before
    /// it.
    /// </summary>
    public static void Init()
    {
        //初期化
        NowVirtuePositionsOnField = new Vector2[30];
        NowVirtueQuantity = 0;
        NowVirtueQuantityOnField = 0;
        TotalVirtueQuantity = 0;
        NowStage = 0;
        IsTrainingFase = true;
        MaxStamina = LevelDesignConst.DEFAULT_MAX_STAMINA;
        NowStamina = MaxStamina;
        NowSculpCount = 0;

        NowRank = 0;
        NowStoryMajorID = 1;
        NowStoryMinorID = 1;
        NowStoryPageID = 0;
        LastActiveTime = System.DateTime.UtcNow;
		IsOpeningAlreadyShowed = false;
        IsTrainingTutorialAlreadyShowed = false;
        IsSculptureTutorialAlreadyShowed = false;

        // Sized from BuddhaData.BUDDHA_ID_MAX, so changing that constant resizes every per-Buddha
        // array created here.
        WoodBuddhaQuantity = new int[BuddhaData.BUDDHA_ID_MAX];
        for (int i = 0; i < BuddhaData.BUDDHA_ID_MAX; i++) {
            WoodBuddhaQuantity [i] = 0;
        }
        GoldBuddhaQuantity = new int[BuddhaData.BUDDHA_ID_MAX];
        for(int i = 0; i < BuddhaData.BUDDHA_ID_MAX; i++){
            GoldBuddhaQuantity[i] = 0;
        }

        LastOracleBuddhaId  = 0;
		LastOracleTime = System.DateTime.UtcNow;
		// DateTime is immutable, so AddDays returns a new value that must be assigned back. The
		// stored time ends up one day before now.
		LastOracleTime = LastOracleTime.AddDays(-1);
		TransmigrationCount = 0;

        isEndingShowed = new bool[UserData.ENDING_KIND_NUM];
		for (int i = 0; i < UserData.ENDING_KIND_NUM; i++)
			isEndingShowed [i] = false;

		/*旧BadEndingでは上記を次の設定で使用していたためInitではその値を参照してゲーム状態と連動させます*/
		MainGameManager.NowGameState = MainGameManager.GameState.Init;


        isSpecialBuddhaGetRouteShowed = false;
        // -1 is the reset value for these ending, statue and exit ids; InitForAfterEnding sets
        // them the same way.
        nowEndingID = -1;
        lastGetStatueID = -1;
        lastGetStatueMaterialID = 0;
        isIllegalExitFromGetBuddha = false;
        isExitFromEndingSelect = false;
        lastExitFromNormalEnding = -1;
        neverShowReviewDialog = false;
		neverShowStaffRollReviewDialog = false;
		lastPlayAdMovieTime = System.DateTime.UtcNow;

        lastBuddhaMaterial = new int[BuddhaData.BUDDHA_ID_MAX];
        for (int i = 0; i < BuddhaData.BUDDHA_ID_MAX; i++) {
            lastBuddhaMaterial [i] = 0;
        }
        lastCorrectionBackgroundImageID = 0;
        // Starts from TrainingManager.VIRTUE_CREATE_MAX_DEFAULT rather than from a constant in
        // this file.
        virtueCreateMax = TrainingManager.VIRTUE_CREATE_MAX_DEFAULT;

        // One extra slot beyond TUTORIAL_KIND_NUM gives 6 flags, indexes 0 to 5.
        isTutorialShowed = new bool[UserData.TUTORIAL_KIND_NUM + 1];
        for(int i = 0; i < UserData.TUTORIAL_KIND_NUM + 1; i++){
            isTutorialShowed[i] = false;
        }

		isBuddhaInformationShowed = new bool[BuddhaData.BUDDHA_ID_MAX];
        for(int i = 0; i < BuddhaData.BUDDHA_ID_MAX; i++){
            isBuddhaInformationShowed[i] = false;
        }

		lastShareRewardGetTime = System.DateTime.UtcNow;
        isMovieRewardGot = new bool[7];
        for (int i = 0; i < 7; i++) {
            isMovieRewardGot [i] = false;
        }
        // Starts true, like IsTrainingFase, while the other flags here start false.
        isBuddhaNameVisible = true;
        virtueCureStartTime = System.DateTime.UtcNow;

        // Story flags by chapter, per the property comments: 14 for chapter 1, one per Buddha for
        // chapter 3, 5 for chapter 4 and 3 for chapter 5.
        isStoryShowed = new bool[14];
        for(int i = 0; i < 14; i++)
        {
            isStoryShowed[i] = false;
        }

        isBuddhaStoryShowed = new bool[BuddhaData.BUDDHA_ID_MAX];
        for (int i = 0; i < BuddhaData.BUDDHA_ID_MAX; i++)
        {
            isBuddhaStoryShowed[i] = false;
        }

        isEndingStoryShowed = new bool[5];
        for (int i = 0; i < 5; i++)
        {
            isEndingStoryShowed[i] = false;
        }

        isOtherStoryShowed = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            isOtherStoryShowed[i] = false;
        }
    }

    /// <summary>
    /// 人生→悟り
    /// </summary>
    public static void InitForAfterEnding()
    {
        // Keeps TotalVirtueQuantity, the Buddha counts and the tutorial, story, review and oracle
        // data; only the per-cycle values below are reset. The only array it allocates is the
        // positions array, so Init must have run first.
        Debug.Log("[InitForAfterEnding]");

        //仏などの個数を保持したまま、ゲームの状態を悟るフェーズの状態にする
        NowVirtuePositionsOnField = new Vector2[30];
        NowVirtueQuantity = 0;
        NowVirtueQuantityOnField = -1;
        NowStage = 0;
        IsTrainingFase = true;
        MaxStamina = LevelDesignConst.DEFAULT_MAX_STAMINA;
        NowStamina = MaxStamina;
        NowSculpCount = 0;

        NowRank = 0;
        NowStoryMajorID = 1;
        NowStoryMinorID = 1;
		NowStoryPageID = 0;
		IsOpeningAlreadyShowed = false;
		// Each ending adds one cycle. CommonUtil.CallAnalyticsMethod prefixes page views with 0_,
		// 1_ or 2_ for counts of 0, 1, and two or more.
		TransmigrationCount ++;


		// A TrueEnding state survives the reset; any other state goes back to Init.
		if (MainGameManager.NowGameState != MainGameManager.GameState.TrueEnding) {
			MainGameManager.NowGameState = MainGameManager.GameState.Init;
		}
			
		UserData.nowEndingID = -1;
        UserData.lastGetStatueID = -1;
        UserData.lastGetStatueMaterialID = 0;
        UserData.isIllegalExitFromGetBuddha = false;
        UserData.isExitFromEndingSelect = false;
        UserData.lastExitFromNormalEnding = -1;

       
        // Clears movie reward flags 0 to 5 of the seven; index 6 keeps its value.
        for(int i = 0; i < 6 ; i++){
            isMovieRewardGot[i] = false;
        }

        // 話の進行状態はエンディング後も維持する
    }


    //----------------------------
    /*UserDataは保存用のデータであって。ゲームデータではないからここで保存や読み込み*/
	/// <summary>
	/// すべてのユーザーデータをSaveDataManagerを経由してUserDefaultsに保存する
	/// </summary>
	public static void SaveAllUserData()
	{
		// Each call fetches SingletonBehaviour<SaveDataManager>.Instance, so a SaveDataManager
		// must be in the scene. NowVirtueQuantityOnField, NowVirtuePositionsOnField and MaxStamina
		// are not written here. A new UserData value needs its own SaveDataManager call here as
		// well as a default in Init.
		Debug.Log("[SaveAllUserData]");
        //UserDataの変数をUserDefaultsに保存
        //NowVirtueQuantity はplayerprefsを使用しないためメソッドを独立させています
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(NowVirtueQuantity);
        //TotalVirtueQuantity はplayerprefsを使用しないためメソッドを独立させています
		SingletonBehaviour<SaveDataManager>.Instance.SaveTotalVirtue(TotalVirtueQuantity);

		// Plain values are passed directly; DateTime values go as ToString() text, and arrays go
		// through their own methods.
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(NowStamina);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowRank(NowRank);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStage(NowStage);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStoryMajorID(NowStoryMajorID);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStoryMinorID(NowStoryMinorID);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStoryPageID(NowStoryPageID);
		// LastActiveTime is saved as the caller last set it; this method does not refresh it to
		// the current time.
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastActiveTime(LastActiveTime.ToString());
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingFase(IsTrainingFase);


        SingletonBehaviour<SaveDataManager>.Instance.SaveIsOpeningAlreadyShowed(IsOpeningAlreadyShowed);
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingTutorialAlreadyShowed(IsTrainingTutorialAlreadyShowed);
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsSculptureTutorialAlreadyShowed(IsSculptureTutorialAlreadyShowed);

        SingletonBehaviour<SaveDataManager>.Instance.SaveNowSculpCount(NowSculpCount);

        //WoodBuddhaQuantity は配列のためメソッドを独立させています
		SingletonBehaviour<SaveDataManager>.Instance.SaveWoodBuddhaQuantity(WoodBuddhaQuantity);
        //GoldBuddhaQuantity は配列のためメソッドを独立させています
		SingletonBehaviour<SaveDataManager>.Instance.SaveGoldBuddhaQuantity(GoldBuddhaQuantity);
        
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastOracleBuddhaId(LastOracleBuddhaId);
		SingletonBehaviour<SaveDataManager>.Instance.SavelastOracleTime(LastOracleTime.ToString());
		SingletonBehaviour<SaveDataManager>.Instance.SaveTransmigrationCount(TransmigrationCount);

        //isEndingShowed は配列のためメソッドを独立させています
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsEndingShowed(isEndingShowed);

        SingletonBehaviour<SaveDataManager>.Instance.SaveIsSpecialBuddhaGetRouteShowed(isSpecialBuddhaGetRouteShowed);
        SingletonBehaviour<SaveDataManager>.Instance.SaveLastGetStatueID(lastGetStatueID);
        SingletonBehaviour<SaveDataManager>.Instance.SaveLastGetStatueMaterialID(lastGetStatueMaterialID);
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsIllegalExitFromGetBuddha(isIllegalExitFromGetBuddha);
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsExitFromEndingSelect(isExitFromEndingSelect);
        SingletonBehaviour<SaveDataManager>.Instance.SaveNowEndingID(nowEndingID);
        SingletonBehaviour<SaveDataManager>.Instance.SaveLastExitFromNormalEnding(lastExitFromNormalEnding);

        SingletonBehaviour<SaveDataManager>.Instance.SaveNeverShowReviewDialog(neverShowReviewDialog);
        SingletonBehaviour<SaveDataManager>.Instance.SaveNeverShowStaffRollReviewDialog(neverShowStaffRollReviewDialog);
			SingletonBehaviour<SaveDataManager>.Instance.SaveLastPlayAdMovieTime(lastPlayAdMovieTime.ToString());

        SingletonBehaviour<SaveDataManager>.Instance.SaveLastBuddhaMaterial(lastBuddhaMaterial);
        SingletonBehaviour<SaveDataManager>.Instance.SaveLastCorrectionBackgroundImageID(lastCorrectionBackgroundImageID);
        SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCreateMax(virtueCreateMax);
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsTutorialShowed(isTutorialShowed);
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsBuddhaInformationShowed(isBuddhaInformationShowed);
			SingletonBehaviour<SaveDataManager>.Instance.SaveLastShareRewardGetTime(lastShareRewardGetTime.ToString());
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsMovieRewardGot(isMovieRewardGot);
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsBuddhaNameVisible(isBuddhaNameVisible);
        SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCureStartTime(virtueCureStartTime.ToString());

        //isStoryShowed は配列のためメソッドを独立させています
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsStoryShowed(isStoryShowed);

        //isBuddhaStoryShowed は配列のためメソッドを独立させています
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsBuddhaStoryShowed(isBuddhaStoryShowed);

        //isEndingStoryShowed は配列のためメソッドを独立させています
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsEndingStoryShowed(isEndingStoryShowed);

        //isOtherStoryShowed は配列のためメソッドを独立させています
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsOtherStoryShowed(isOtherStoryShowed);
	}
}
