/*
 * Tables for the fortune draw. There are nine fortunes in Fortune order, each with a name and a
 * weight. A nine-by-five table holds values for the detail marks, and three lists of ten phrases
 * give a time, a place and an action for the advice text.
 */
using UnityEngine;

public class OracleData {

	//運勢
	public enum Fortune{
        Buddha,
		Daikichi,
		Chukichi,
		Shokichi,
		Kichi,
		Hankichi,
		Suekichi,
		Sueshokichi,
		Kyo
	}

	static public string[] detailFotuneName = new string[5] {"仏", "◎", "○", "△", "×"};
    /// <summary>
    /// Each of the nine rows lines up with a Fortune member, and each of the five columns with a
    /// mark in detailFotuneName.
    /// </summary>
    static public int[,] detailFortuneIncidence = new int[9, 5]{
        { 50	,	50	,	0	,	0	,	0	},
		{33		,	34	,	33	,	0	,	0	},
		{0		,	20	,	40	,	20	,	10	},
		{0		,	20	,	40	,	20	,	10	},
		{0		,	20	,	40	,	20	,	10	},
		{0		,	20	,	40	,	20	,	10	},
		{0		,	20	,	40	,	20	,	10	},
		{0		,	20	,	40	,	20	,	10	},
		{0		,	0	,	33	,	34	,	33	}
    };
	static public string[] fortuneName = new string[9] {"仏吉", "大吉", "中吉", "小吉", "吉", "半吉", "末吉", "末小吉", "凶"};
	/// <summary>
	/// The weights follow Fortune order and add up to 32. Kichi has the largest weight, 6, and
	/// Buddha and Kyo have the smallest, 1.
	/// </summary>
	static public int[] fortuneIncidence = new int[9] {1, 3, 4, 5, 6, 5, 4, 3, 1};

	//お言葉
	static public string[] adviceA = new string[]{"日の出と共に"	,
												"お昼に"		,
												"夜に"		,
												"丑三つ時に"	,
												"日の入りと共に",
												"おやつの時間に",
												"食事前に"	,
												"いまから"	,
												"３時間以内に",
												"今日中に"
												};
	static public string[] adviceB = new string[]{"東京タワーで"		,
												"公園で"		,
												"自宅で"		,
												"お風呂で "	,
												"トイレで"	,
												"コンビニで"	,
												"庭で"	,
												"布団の中で"	,
												"世界の中心で"	,
												"最寄り駅で"
												};
	static public string[] adviceC = new string[]{"スクワットすると運気アップ"		,
												"腹筋すると運気アップ"		,
												"背筋すると運気アップ"		,
												"腕立すると運気アップ"		,
												"反復横跳びすると運気アップ"	,
												"縄跳びすると運気アップ"	,
												"長座体前屈すると運気アップ"	,
												"うさぎ跳びすると運気アップ"	,
												"ランニングすると運気アップ"	,
												"愛を叫ぶと恋愛運アップ"
												};

}
