/*
 * Fills an oracle dialog with a randomly drawn fortune and slides the dialog in from above.
 * OracleDataInit draws a fortune rank by the weights in OracleData. It then draws three detail
 * fortunes weighted by that rank's row, a buddha different from the last one shown, and a
 * three-part advice text. The chosen buddha id is stored in UserData and saved. Images are taken
 * from serialized sprite arrays by exact name. A debug-only button repeats the draw and the slide.
 */
using UnityEngine;
using UnityEngine.UI;


public class OracleController : SingletonBehaviour<OracleController> {

    //仏像画像のリソースファイルのパス
    private const string ORACLE_STATUE_PATH = "Sprite/Oracle/OracleImage/Oracle";


    //オラクルテキスト画像のリソースファイルのパス
    private const string ORACLE_TEXT_IMAGE_PATH = "Sprite/Oracle/OracleText/OracleText_0";



    [SerializeField]
    

    Image fortuneImage;
    [SerializeField]
    Text workFortuneText;
    [SerializeField]
    Text loveFortuneText;
    [SerializeField]
    Text moneyFortuneText;
    [SerializeField]
    Text todaysBuddhaText;
    [SerializeField]
    Text todaysBuddhaSpell;
    [SerializeField]
    Text todaysAdviceText;
    [SerializeField]
    Image todaysBuddhaImage;
    [SerializeField]
    public GameObject closeButton;

    [SerializeField]
    Sprite[] todayBuddhaSprites;
    [SerializeField]
    Sprite[] oracleTextSprites;

    [SerializeField]
    private GameObject dialogParent;
    /// <summary>
    /// Set by the rank draw to the name of the rank it picked. It is static, so the last value
    /// outlives this dialog.
    /// </summary>
    public static string lastFortuneName = string.Empty;

    void Awake()
    {
    }
	// Use this for initialization
	void Start () {
        OracleDataInit();

        // The dialog is placed 1046 units above its rest position, then iTween moves its local
        // position to the origin over one second with ease-in-out.
        dialogParent.transform.localPosition = new Vector3(0, 1046, 0);

        Vector3 toPosition = new Vector3(0, 0, 0);

        iTween.MoveTo(dialogParent, iTween.Hash(
            "position", toPosition,
            "easeType", iTween.EaseType.easeInOutQuad,
            "time", 1f,
            "loopType", iTween.LoopType.none,
            "islocal", true
            ));
    }
	

	// Update is called once per frame
	void Update () {

        CommonUtil.CheckEscapeKey(closeButton);
        
	}
    void OnGUI()
    {

        if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
        {
            if (GUI.Button(new Rect(10, 10, 200, 80), "<size=24>引き直す</size>"))
            {
                OracleDataInit();


                dialogParent.transform.localPosition = new Vector3(0, 1046, 0);

                Vector3 toPosition = new Vector3(0, 0, 0);

                iTween.MoveTo(dialogParent, iTween.Hash(
                    "position", toPosition,
                    "easeType", iTween.EaseType.easeInOutQuad,
                    "time", 1f,
                    "loopType", iTween.LoopType.none,
                    "islocal", true
                    ));
            }
        }
        
 
        
    }


    void OracleDataInit()
    {
        int fortuneNameId;
        fortuneNameId = GetRandomFortuneNameIdFromIncidence();
        // Records the oracle popup as the current UI name before any content is filled in.
        CommonUtil.nowUIName = CommonUtil.UINames[(int)CommonUtil.UINameType.OraclePopup];


        // The sprite name uses the 1-based id, so id 0 looks up "OracleText_01". If no sprite has
        // that name, the image gets a null sprite.
        fortuneImage.sprite = GetOracleTextSpriteFromImageName("OracleText_0" + (fortuneNameId + 1).ToString());


        int detailFortuneId ;
        // Work, love and money each draw independently, so two or all three can show the same
        // detail fortune.
        detailFortuneId = GetRandomDetailFortuneIdFromIncidence(fortuneNameId);
        workFortuneText.text = OracleData.detailFotuneName[detailFortuneId];

        detailFortuneId = GetRandomDetailFortuneIdFromIncidence(fortuneNameId);
        loveFortuneText.text = OracleData.detailFotuneName[detailFortuneId];

        detailFortuneId = GetRandomDetailFortuneIdFromIncidence(fortuneNameId);
        moneyFortuneText.text = OracleData.detailFotuneName[detailFortuneId];

        GetRandomBuddhaFromIncidence();
    }
    /// <summary>
    /// Weighted pick: sums the weights, draws a float between 0 and the sum, and returns the first
    /// index whose cumulative band contains the draw. Example with weights 10, 30 and 60: a draw of
    /// 25 lies in the band from 10 to 40 and returns index 1. If no band matches, the method
    /// returns 0 and lastFortuneName keeps its old value.
    /// </summary>
    public int GetRandomFortuneNameIdFromIncidence()
    {
        float incidenceSum = 0.0f;
        int i;
        for (i = 0; i < OracleData.fortuneName.Length; i++)
        {
            incidenceSum += OracleData.fortuneIncidence[i];

        } 
        float randomValue = Random.Range(0.0f, incidenceSum);

        float currentSum = 0.0f;
        for (i = 0; i < OracleData.fortuneName.Length; i++)
        {
            if (randomValue > currentSum && randomValue < currentSum + OracleData.fortuneIncidence[i])
            {
                lastFortuneName = OracleData.fortuneName[i];
                return i;
            }
            currentSum += OracleData.fortuneIncidence[i];
        }
        return 0;
    }

    /// <summary>
    /// The same weighted pick, run over row fortuneId of detailFortuneIncidence, so fortuneId must
    /// be a valid row. Unlike the rank draw, it leaves lastFortuneName unchanged.
    /// </summary>
    public int GetRandomDetailFortuneIdFromIncidence(int fortuneId)
    {
        float incidenceSum = 0.0f;
        int i;
        for (i = 0; i < OracleData.detailFotuneName.Length; i++)
        {
            incidenceSum += OracleData.detailFortuneIncidence[fortuneId,i];

        }
        float randomValue = Random.Range(0.0f, incidenceSum);

        float currentSum = 0.0f;
        for (i = 0; i < OracleData.detailFotuneName.Length; i++)
        {
            if (randomValue > currentSum && randomValue < currentSum + OracleData.detailFortuneIncidence[fortuneId, i])
            {
              
                return i;
            }
            currentSum += OracleData.detailFortuneIncidence[fortuneId, i];
        }
        return 0;
    }

    public void GetRandomBuddhaFromIncidence()
    {
        int buddhaId;
        // Integer Random.Range excludes its upper bound, so ids 0 to 17 come up. The loop redraws
        // until the id differs from the saved one, so two draws in a row never show the same
        // buddha.
        do
        {
            buddhaId = Random.Range(0, 18);
        } while (buddhaId == UserData.LastOracleBuddhaId);


        UserData.LastOracleBuddhaId = buddhaId;

        BuddhaData data = SingletonBehaviour<BuddhaDataManager>.Instance.GetData(UserData.LastOracleBuddhaId);

        todaysBuddhaText.text = data.name;
        todaysBuddhaSpell.text = data.spelling;


        todaysAdviceText.text = CommonUtil.TextForming(GetRandomAdvice(), todaysAdviceText, true);

        // Picks index 0 or 1 of DetailViewManager.materialName. Ids 18 and 19 are forced to index
        // 0.
        int materialRandom = Random.Range(0, 2);

        if (UserData.LastOracleBuddhaId == 18 || UserData.LastOracleBuddhaId == 19)
        {
            //木だけ
            materialRandom = 0;
        }
        todaysBuddhaImage.sprite = GetTodaysBuddhaSpriteFromImageName("Oracle" + data.imageName + DetailViewManager.materialName[materialRandom]);

        SingletonBehaviour<SaveDataManager>.Instance.SaveLastOracleBuddhaId(UserData.LastOracleBuddhaId);
    }

    /// <summary>
    /// Joins one random phrase from each of three arrays. Integer Random.Range excludes Length, so
    /// each index lies within its array.
    /// </summary>
    private string GetRandomAdvice()
    {
        string value = string.Empty;
        value += OracleData.adviceA[Random.Range(0, OracleData.adviceA.Length)];
        value += OracleData.adviceB[Random.Range(0, OracleData.adviceB.Length)];
        value += OracleData.adviceC[Random.Range(0, OracleData.adviceC.Length)];
        return value;
    }

    /// <summary>
    /// Linear search by exact sprite name. Returns null when nothing matches.
    /// </summary>
    Sprite GetTodaysBuddhaSpriteFromImageName(string srcString)
    {
        foreach (var sprite in todayBuddhaSprites)
        {
            if (srcString == sprite.name)
            {
                return sprite;
            }
        }
        return null;
    }

    Sprite GetOracleTextSpriteFromImageName(string srcString)
    {
        foreach (var sprite in oracleTextSprites)
        {
            if (srcString == sprite.name)
            {
                return sprite;
            }
        }
        return null;
    }
}
