/*
 * Sets up the training background once at start from the current rank, and on request slides the
 * first background parent sideways and snaps it back. Start calls Init, which loads the sprite for
 * the rank into both background images, makes them taller for rank 3 and picks which images are
 * shown. MoveBackGround is called by CatcherBehaviour during its rank 3 and rank 5 loops. Its
 * tween ends by sending the message "SwapBackground" to this object, so that method name must
 * match the string.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundBehaviour : SingletonBehaviour<BackgroundBehaviour>
{

    private const string TRAINING_BACKGROUND_PATH = "Sprite/Training/Background/";
    
    /// <summary>
    /// Index 0 is the parent that MoveBackGround slides and SwapBackground resets; index 2 is
    /// repositioned for rank 5.
    /// </summary>
    [SerializeField]
    private GameObject[] backGroundParentObjects;
    /// <summary>
    /// Needs at least two entries, because Init writes to indexes 0 and 1 directly.
    /// </summary>
    [SerializeField]
    private GameObject[] backGroundObjects;
    /// <summary>
    /// Indexed directly by UserData.NowRank, so it needs an entry for every rank value that can
    /// occur.
    /// </summary>
    [SerializeField]
    private Sprite[] backgroundSprites;
    
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 現在のランクを参照し、新たに表示する背景画像の読み込みと他背景の非表示化を行います。
    /// </summary>
    private void Init()
    {
        backGroundObjects[0].GetComponent<Image>().sprite = backgroundSprites[UserData.NowRank];
        backGroundObjects[1].GetComponent<Image>().sprite = backgroundSprites[UserData.NowRank];

        // Rank 3 keeps each image's width and sets its height to 1350.
        if (UserData.NowRank == 3)
        {
            RectTransform rect = backGroundObjects[0].GetComponent(typeof(RectTransform)) as RectTransform;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, 1350);
            RectTransform rect2 = backGroundObjects[1].GetComponent(typeof(RectTransform)) as RectTransform;
            rect2.sizeDelta = new Vector2(rect2.sizeDelta.x, 1350);
        }

        switch (UserData.NowRank)
        {
            // Ranks other than 3 and 5 hide every image and then show only the first one.
            default:
                foreach(var g in backGroundObjects)
                {
                    g.SetActive(false);
                }
                backGroundObjects[0].SetActive(true);
                break;
            case 3:
                foreach (var g in backGroundObjects)
                {
                    g.SetActive(true);
                }
                break;
            case 5:
                {
                    foreach (var g in backGroundObjects)
                    {
                        g.SetActive(true);
                    }
                    // Keeps x and sets y to 0; the two-argument Vector3 also sets z to 0.
                    backGroundParentObjects[2].transform.localPosition = new Vector3(backGroundParentObjects[2].transform.localPosition.x, 0);
                }
                break;
        }
    }

    public void MoveBackGround(float moveTime = 1.0f)
    {
        // Ranks other than 3 and 5 fall through the switch and keep a target y of 0.
        float targetY = 0;

        switch (UserData.NowRank)
        {
            case 3:
                targetY = -64;
                break;
            case 5:
                targetY = 0;
                break;
        }

        // Moves to local (-852, targetY) over moveTime seconds. Rank 5 calls this with 0.5, and
        // other callers use the default of 1.
        iTween.MoveTo(backGroundParentObjects[0].gameObject, iTween.Hash("position", new Vector3(-852, targetY), "easeType", iTween.EaseType.easeInOutQuad, "time", moveTime, "loopType", iTween.LoopType.none,
            "islocal", true, "oncomplete", "SwapBackground", "oncompletetarget", this.gameObject)
            );
    }

    public void SwapBackground()
    {
        // Puts the parent back at its local origin, ready for the next slide.
        backGroundParentObjects[0].transform.localPosition = new Vector3(0, 0);
    }
}
