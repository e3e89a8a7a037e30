/*
 * Loads rank definitions from a CSV resource on first use and returns them by rank id. Also holds
 * the static routines that award a statue and advance the rank. Statue ids come three per stage,
 * so stage n owns ids 3n to 3n+2. Both award routines add a wood copy of the statue, or a gold
 * copy once a wood one is owned, then increment NowRank and NowStage. DataUpdateForGetNewBuddha
 * also prefers statues that have no gold copy yet, and it saves all user data.
 */
using System.Collections.Generic;
using Casual;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;

/**
 * ランクデータを管轄するマネージャー
 */
public class RankManager : SingletonBehaviour<RankManager>
{
    /**
	 * 定数定義
	 */
    public const string DATA_FILE_PATH = "Csv/RankData";	//データ読み取り先ファイルパス
    /// <summary>
    /// GetData clamps requested ids into the range 0 to RANK_MAX.
    /// </summary>
    public const int RANK_MAX = 6;	//ランク最大値

    /**
	 * データ管轄用
	 */
    static List<RankData> dataList;


    //仏像の石像
    [SerializeField]
    public Sprite[] bonzeSprites;


	// Use this for initialization
	void Start () {
	}

    void Awake()
    {

    }
	// Update is called once per frame
	void Update () {
	}

	//================
	// 独自メソッド
	//================
	/**
	 * データ読み込み
	 */
	public void LoadRankData() {
		//データ読み込み
		dataList = new List<RankData>();
		// The list created on the line above is replaced at once by the one LoadData returns,
		// which is never null.
		dataList = LoadData(DATA_FILE_PATH);
	}

    /**
	 * 指定したIDのデータを取得
	 */
	public RankData GetData(int id) {
		// dataList is static, so the CSV is parsed once and shared by every instance.
		if(dataList == null) {
			LoadRankData();
		}

		// Out-of-range ids are clamped: -3 becomes 0, and 9 becomes 6 with an error logged. The
		// method returns null if no row has the resulting id.
		if(id < 0)
        {
            id = 0;
        }
        if(id > RANK_MAX)
        {
            id = RANK_MAX;
            Debug.LogError("RANK OVER");
        }

        RankData targetData = null;
		foreach(RankData data in dataList) {
			if(id == data.rankID) {
				targetData = data;
				break;
			}
		}
		
		return targetData;
	}
	
	
	/**
	 * csv読み込み
	 */
	private List<RankData> LoadData(string filePath) {
		List<RankData> resultData = new List<RankData>();
		int lineCnt = 0;
		string lineStr = string.Empty;
		// Any exception, such as a non-integer id or a row with fewer than three fields, ends
		// parsing. Rows read before it are kept, and the log shows the 1-based count of the
		// failing line and its joined text.
		try {
			List<List<string>> dataArr = CSVReader.ReadCsv( filePath );
			foreach ( List<string> lineList in dataArr ) {
				int i = 0;
                lineCnt++;
                lineStr = string.Join(",",lineList.ToArray());
                //データ登録
                RankData data = new RankData();
                data.rankID = int.Parse(lineList[i++]);
                data.rankName = CommonUtil.ParseLinebreak(lineList[i++]);//名前
                data.explainText = CommonUtil.ParseLinebreak(lineList[i++]);//解説文

                resultData.Add(data);
			}
		} catch ( System.Exception e ) {
			Debug.LogError("loadData:line=[" + lineCnt + "], lineStr=[" + lineStr + "], stackTrace=[" + e.StackTrace + "]");
		}
		
		return resultData;
	}

    

    //--大体のランクアップ処理はここに-----
    public static void RankUp()
    {
        int statueId = 0;

        // Exclusive upper bound, so any of the stage's three ids can come up: stage 2 gives 6, 7
        // or 8.
        statueId = Random.Range(UserData.NowStage * 3, UserData.NowStage * 3 + 3);

        
        // The clamp keeps the index within 0 to 20. For example, stage 7 draws 21 to 23, and all
        // of them become 20.
        statueId = Mathf.Clamp(statueId, 0 , 20);
        Debug.Log("get:" + statueId);

        // The first copy of a statue is always wood, and any later copy goes to the gold count.
        if(UserData.WoodBuddhaQuantity[statueId] > 0)
        {
            UserData.GoldBuddhaQuantity[statueId]++;
        }
        else
        {
            UserData.WoodBuddhaQuantity[statueId]++;
        }

        UserData.NowRank++;
        UserData.NowStage++;


        UserData.NowVirtueQuantityOnField = -1;
        UserData.NowStoryMinorID = statueId;

    }


   

    public static void DataUpdateForGetNewBuddha()
    {
        int statueId = 0;

        
        // Ending 4 skips the draw and always grants statue 19 in wood.
        if(UserData.nowEndingID == 4)
        {
            UserData.lastGetStatueID = 19;
            UserData.lastGetStatueMaterialID = 0;
        }
        else
        {

            // Candidates are this stage's three ids that have no gold copy yet. On the very first
            // run (no transmigration, rank 0), the stage's first id is left out.
            List<int> candidateList = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                if (UserData.GoldBuddhaQuantity[UserData.NowStage * 3 + i] == 0)
                {
                    if (UserData.TransmigrationCount == 0 && UserData.NowRank == 0 && i == 0)
                    {
                        //初回のみ
                        Debug.Log("初回id:0は除外");
                    }
                    else
                    {
                        Debug.Log("NowStage:" + UserData.NowStage + ", i:" + i);
                        candidateList.Add(UserData.NowStage * 3 + i);

                        Debug.Log("add id:" + (UserData.NowStage * 3 + i));
                    }
                }
            }

            if (candidateList.Count > 0)
            {
                Debug.Log("Count:" + candidateList.Count);
                int randomIndex = 0;
                randomIndex = Random.Range(0, candidateList.Count);
                Debug.Log("rand:" + randomIndex);

                statueId = candidateList[randomIndex];


                //釣鐘処理
                bool hasBellCandidate = false;
                foreach (int i in candidateList)
                {
                    if (i == 13)
                    {
                        hasBellCandidate = true;
                    }
                }


                // If 13 is a candidate and statues 3, 4 and 8 have no wood copy, the random pick
                // is replaced by 13.
                if (hasBellCandidate)
                {
                    //もう一回チャレンジ
                    if (UserData.WoodBuddhaQuantity[3] == 0 &&
                        UserData.WoodBuddhaQuantity[4] == 0 &&
                        UserData.WoodBuddhaQuantity[8] == 0)
                    {
                        statueId = 13;
                    }
                }

                Debug.Log("tempID:" + statueId);
            }
            else
            {
                // When every id of the stage already has gold, the method falls back to the plain
                // stage draw clamped to 0 to 20, as RankUp does.
                statueId = Random.Range(UserData.NowStage * 3, UserData.NowStage * 3 + 3);


                statueId = Mathf.Clamp(statueId, 0, 20);
                Debug.Log("tempID:" + statueId);


            }

            UserData.lastGetStatueID = statueId;
        }
        

        Debug.Log("get:" + UserData.lastGetStatueID);


        //金像を保存も新規にする部分の実装

        if(UserData.lastGetStatueID == 19 || UserData.lastGetStatueID == 18)
        {
            //木だけの仏像
            UserData.WoodBuddhaQuantity[UserData.lastGetStatueID]++;
            UserData.lastGetStatueMaterialID = 0;
        }else
        if (UserData.WoodBuddhaQuantity[UserData.lastGetStatueID] > 0)
        {
            UserData.GoldBuddhaQuantity[UserData.lastGetStatueID]++;
            UserData.lastGetStatueMaterialID = 1;
        }
        else
        {
            UserData.WoodBuddhaQuantity[UserData.lastGetStatueID]++;
            UserData.lastGetStatueMaterialID = 0;
        }

        UserData.NowRank++;
        UserData.NowStage++;
        UserData.NowStoryMinorID = UserData.lastGetStatueID;
        
        //モードを変更する
        UserData.IsTrainingFase = true;

        //事前に保存しておく
        UserData.SaveAllUserData();
    }
}
