/*
 * Fixed balance numbers for virtue gains, virtue costs, stamina and reward timers. The gains and
 * costs come in first, second, third and fourth-or-later tiers. The MonoBehaviour lifecycle
 * methods are empty.
 */
using UnityEngine;

public class LevelDesignConst : MonoBehaviour
{
    /// <summary>
    /// デフォルトで加算される功徳の量
    /// </summary>
    public const int ADD_VIRTUE_DEFAULT_VALUE_FIRST = 1;
    public const int ADD_VIRTUE_DEFAULT_VALUE_SECOND = 1;
    public const int ADD_VIRTUE_DEFAULT_VALUE_THIRD = 2;
    public const int ADD_VIRTUE_DEFAULT_VALUE_FOURTH_OVER = 2;

    /// <summary>
    /// キャラクターが何かにヒットした時に加算される功徳の量
    /// </summary>
    public const int ADD_VIRTUE_BONUS_VALUE_FIRST = 2;
    /// <summary>
    /// Bonus gains rise by one per tier, from 2 to 5, and stay above the matching default gain of 1
    /// or 2.
    /// </summary>
    public const int ADD_VIRTUE_BONUS_VALUE_SECOND = 3;
    public const int ADD_VIRTUE_BONUS_VALUE_THIRD = 4;
    public const int ADD_VIRTUE_BONUS_VALUE_FOURTH_OVER = 5;

    /// <summary>
    /// FEVER中に増える功徳の量
    /// </summary>
    public const float ADD_VIRTUE_FEVER_VALUE_FISRT = 1f;
    public const float ADD_VIRTUE_FEVER_VALUE_SECOND = 2f;
    public const float ADD_VIRTUE_FEVER_VALUE_THIRD = 2f;
    public const float ADD_VIRTUE_FEVER_VALUE_FOURTH_OVER = 3f;

    /// <summary>
    /// 修行中に項目ごとに必要な功徳
    /// </summary>
    static public int[] REQUIRE_VIRTUE_FIRST = new int[7] { 10, 30, 90, 200, 380, 650, 6 };
    /// <summary>
    /// These are static arrays, not const, so any code can change their entries at run time. All
    /// three tiers hold the same seven values.
    /// </summary>
    static public int[] REQUIRE_VIRTUE_SECOND = new int[7] { 10, 30, 90, 200, 380, 650, 6 };
    static public int[] REQUIRE_VIRTUE_THIRD_OVER = new int[7] { 10, 30, 90, 200, 380, 650, 6 };

    /// <summary>
    /// その他パラメータ
    /// </summary>
    public const int DEFAULT_MAX_STAMINA = 30;					//デフォルトで持っている体力
    /// <summary>
    /// 604800 seconds is 7 days (7 × 24 × 3600).
    /// </summary>
    public const int GET_REWARD_INACTIVE_TIME = 604800;		//放置することで得られる報酬が最高値に達するまでの時間(sec)
    public const int MOVIE_REWARD_GETABLE_MINUTE = 3;				//動画報酬が獲得できる間隔(min)

    // Use this for initialization
    void Awake()
    {


    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {


    }



}
